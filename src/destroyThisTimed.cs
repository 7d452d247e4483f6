/*
 * Schedules its own GameObject for destruction destroyTime seconds after Start, five seconds by
 * default.
 */
using System;
using UnityEngine;

[Serializable]
public class destroyThisTimed : MonoBehaviour {
	public float destroyTime;

	public destroyThisTimed () {
		destroyTime = 5;
	}
	
	public void Start () {
		Destroy(gameObject, destroyTime);
	}

	public void Update () {
	}
}
