/*
 * Start records half the screen's width and height, and the int division truncates, so a
 * 1025-pixel width gives 512.
 */
using System;
using UnityEngine;

[Serializable]
public class sc_menu : MonoBehaviour {
	public Texture2D tex_menu_1;
	private float menu1_width;
	private float menu1_height;

	public void Start () {
		menu1_width = Screen.width / 2;
		menu1_height = Screen.height / 2;
	}

	public void Update () {
	}

	public void OnGUI () {
	}

}
