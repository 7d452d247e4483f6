/*
 * Connects a player character to its sc_man and sc_weapon components and makes the rig under the
 * object named Camera follow it. Start stores 2 in the JoystickEnable preference. With that value,
 * Update skips the four Run calls, which need 1, and calls Idle whenever sc_man allows an action
 * and the CharacterController is enabled.
 */
using System;
using UnityEngine;

[Serializable]
public class sc_player : MonoBehaviour {
	private sc_man man_script;
	private sc_weapon weapon_script;
	private Transform _camera;
	private bool defence= false;
	public int defence_timer;
	private int defence_random= 0;

	public void Start () {
		man_script = (sc_man)GetComponent(typeof(sc_man));
		weapon_script = (sc_weapon)GetComponent(typeof(sc_weapon));
		// A scene object named Camera that carries sc_camera must exist, or the lookups here
		// throw.
		_camera = GameObject.Find("Camera").transform;
		((sc_camera)_camera.GetComponent(typeof(sc_camera))).target = transform;
		// Range with int arguments excludes the maximum, so defence_random falls between 0 and
		// 109.
		defence_random = UnityEngine.Random.Range(0, 110);
		PlayerPrefs.SetInt("JoystickEnable", 2);
	}

	public void Update () {
		// CharacterController derives from Collider, so the cast reads its enabled flag; disabling
		// the controller stops all input handling here.
		if (((Collider)GetComponent(typeof(CharacterController))).enabled)
		{
			// Each Run call receives one of the player's four local directions converted to world
			// space, together with the camera rig's current yaw.
			if (PlayerPrefs.GetInt("JoystickEnable") == 1) man_script.Run(transform.TransformDirection(Vector3.forward), _camera.eulerAngles.y);
			if (PlayerPrefs.GetInt("JoystickEnable") == 1) man_script.Run(transform.TransformDirection(Vector3.back), _camera.eulerAngles.y);
			if (PlayerPrefs.GetInt("JoystickEnable") == 1) man_script.Run(transform.TransformDirection(Vector3.left), _camera.eulerAngles.y);
			if (PlayerPrefs.GetInt("JoystickEnable") == 1) man_script.Run(transform.TransformDirection(Vector3.right), _camera.eulerAngles.y);
					
			if (man_script.can_doing)
			{
				if (weapon_script.attack && man_script.doing != "run")
				{
				}

				if (PlayerPrefs.GetInt("JoystickEnable") == 2) man_script.Idle();
			}
		}
	}
}
