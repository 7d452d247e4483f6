/*
 * On Start, moves this object to the main camera's bottom-left screen corner (type 1) or
 * bottom-right corner (type 2), eight units in front of the camera; any other type leaves it where
 * it is.
 */
using System;
using UnityEngine;

[Serializable]
public class bord : MonoBehaviour {
	public int type;
	private Camera cam;
	
	public void Start() {
		cam = GameObject.FindGameObjectWithTag("MainCamera").camera;
		if (type == 1) transform.position = cam.ScreenToWorldPoint( new Vector3(0, 0, 8));
		else if (type == 2) transform.position = cam.ScreenToWorldPoint( new Vector3(Screen.width, 0, 8));
	}
}
