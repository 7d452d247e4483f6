/*
 * A serializable component with an empty constructor, Start and Update; it holds no state.
 */
using System;
using UnityEngine;

[Serializable]
public class sc_game_info : MonoBehaviour {
	public sc_game_info() {
	}
	
	public void Start () {
	}

	public void Update () {
	}
}
