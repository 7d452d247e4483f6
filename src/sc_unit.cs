/*
 * Holds the ClassUnit record whose name sc_unit_info.GiveName assigns to each new unit.
 */
using System;
using UnityEngine;

[Serializable]
public class sc_unit : MonoBehaviour {
	public ClassUnit unit;
	public sc_unit() {

	}
	
	public void Start () {

	}

	public void Update () {
	}
}
