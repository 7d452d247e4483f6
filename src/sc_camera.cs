using System;
using UnityEngine;

[Serializable]
public class sc_camera : MonoBehaviour {
	public Transform target;
	private Transform camera_children;
	private Transform camera_transform;
	private int rotation_speed_x= 5;
	private int rotation_speed_y= 5;
	private int distance= 2;
	private float rotate_y;
	private float rotate_x;
	private float height= 1.2f;

	public void Start () {
		// Needs a pivot child whose own first child holds the camera; y pitch is applied to the
		// pivot.
		camera_children = base.transform.GetChild(0);
		camera_transform = camera_children.GetChild(0);
		// Moves the camera back by distance (2) along local z, then sets the height to 1.2.
		float new_z = (float)camera_transform.localPosition.z - distance;
		Vector3 camera_transform_localPosition = camera_transform.localPosition;
		camera_transform_localPosition.z = new_z;
		camera_transform.localPosition = camera_transform_localPosition;
		Vector3 camera_transform_localPosition_0 = camera_transform.localPosition;
		camera_transform_localPosition_0.y = height;
		camera_transform.localPosition = camera_transform_localPosition_0;
		
	}


	public void Update () {
		// Each scroll tick moves the camera 0.5 along local z with no limit, so it can pass
		// through or behind the target.
		if (!(Input.GetAxis("Mouse ScrollWheel") <= 0))
		{
			float new_z = camera_transform.localPosition.z + 0.5f;
			Vector3 camera_transform_localPosition = camera_transform.localPosition;
			camera_transform_localPosition.z = new_z;
			camera_transform.localPosition = camera_transform_localPosition;
		}
		if (!(Input.GetAxis("Mouse ScrollWheel") >= 0))
		{
			float new_z = camera_transform.localPosition.z - 0.5f;
			Vector3 camera_transform_localPosition = camera_transform.localPosition;
			camera_transform_localPosition.z = new_z;
			camera_transform.localPosition = camera_transform_localPosition;
		}
	}
	/// <summary>
	/// Runs in LateUpdate so it follows the target after it has moved this frame. With no target,
	/// W, A, S and D fly the rig at 10 units per second.
	/// </summary>
	public void LateUpdate () {
		if ((bool)target) base.transform.position = target.position;
		else {
			if (Input.GetKey(KeyCode.W)) base.transform.position += base.transform.TransformDirection(Vector3.forward) * 10 * Time.deltaTime;
			if (Input.GetKey(KeyCode.S)) base.transform.position += base.transform.TransformDirection(Vector3.back) * 10 * Time.deltaTime;
			if (Input.GetKey(KeyCode.A)) base.transform.position += base.transform.TransformDirection(Vector3.left) * 10 * Time.deltaTime;
			if (Input.GetKey(KeyCode.D)) base.transform.position += base.transform.TransformDirection(Vector3.right) * 10 * Time.deltaTime;
		}
		base.transform.Rotate(0, Input.GetAxis("Mouse X") * rotation_speed_x, 0);
		rotate_y+= -Input.GetAxis("Mouse Y") * rotation_speed_y;
		// Pitch is clamped to ±90, so the following 180 wrap never fires.
		if (!(rotate_y <= 90)) rotate_y = 90;
		if (!(rotate_y >= -90)) rotate_y = -90;
		if (!(rotate_y <= 180))  rotate_y -= 360;
		float f = rotate_y;
		Vector3 camera_children_eulerAngles = camera_children.eulerAngles;
		camera_children_eulerAngles.x = f;
		camera_children.eulerAngles = camera_children_eulerAngles;
	}

	public void OnGUI () {

	}

}
