/*
 * Drives a three-level camera rig. This transform yaws and moves, its first child pitches as a
 * pivot, and that child's first child holds the camera offset. LateUpdate either snaps the rig to
 * target or, when there is no target, moves it with W, A, S and D. Mouse X then yaws the rig and
 * mouse Y tilts the pivot. Update zooms by sliding the camera along its local z.
 */
using System;
using UnityEngine;

[Serializable]
public class sc_camera : MonoBehaviour {
	public Transform target;
	private Transform camera_pivot;
	private Transform camera_transform;
	private int rotation_speed_x= 5;
	private int rotation_speed_y= 5;
	private int distance= 2;
	private float rotate_y;
	private float rotate_x;
	private float height= 1.2f;

	public void Start () {
		camera_pivot = transform.GetChild(0);
		camera_transform = camera_pivot.GetChild(0);
		Vector3 camera_transform_localPosition = camera_transform.localPosition;
		// With the default distance 2, an authored local z of 0 becomes -2, behind the pivot, and
		// y is set to 1.2 whatever its authored value.
		camera_transform_localPosition.z -= distance;
		camera_transform_localPosition.y = height;
		camera_transform.localPosition = camera_transform_localPosition;
		
	}


	public void Update () {
		// Each frame the wheel reads positive, the camera moves 0.5 along its local z, and each
		// negative frame moves it back; nothing clamps the total.
		if (Input.GetAxis("Mouse ScrollWheel") > 0)
		{
			Vector3 camera_transform_localPosition = camera_transform.localPosition;
			camera_transform_localPosition.z += 0.5f;
			camera_transform.localPosition = camera_transform_localPosition;
		}
		if (Input.GetAxis("Mouse ScrollWheel") < 0)
		{
			Vector3 camera_transform_localPosition = camera_transform.localPosition;
			camera_transform_localPosition.z -= 0.5f;
			camera_transform.localPosition = camera_transform_localPosition;
		}
	}
	public void LateUpdate () {
		// Because this runs in LateUpdate, the target has already moved for this frame when the
		// rig copies its position.
		if (target) transform.position = target.position;
		else {
			// Speed is 10 units per second along the rig's own yaw-rotated axes, so W moves toward
			// wherever the rig faces.
			if (Input.GetKey(KeyCode.W)) transform.position += transform.TransformDirection(Vector3.forward) * 10 * Time.deltaTime;
			if (Input.GetKey(KeyCode.S)) transform.position += transform.TransformDirection(Vector3.back) * 10 * Time.deltaTime;
			if (Input.GetKey(KeyCode.A)) transform.position += transform.TransformDirection(Vector3.left) * 10 * Time.deltaTime;
			if (Input.GetKey(KeyCode.D)) transform.position += transform.TransformDirection(Vector3.right) * 10 * Time.deltaTime;
		}
		transform.Rotate(0, Input.GetAxis("Mouse X") * rotation_speed_x, 0);
		// Pitch is accumulated here instead of being read back from the transform, then clamped to
		// ±90 so the view cannot flip over; for example, 85 plus 10 becomes 90.
		rotate_y+= -Input.GetAxis("Mouse Y") * rotation_speed_y;
		if (rotate_y > 90) rotate_y = 90;
		if (rotate_y < -90) rotate_y = -90;
		if (rotate_y > 180) rotate_y -= 360;
		// eulerAngles returns a copy, so only x is changed and the whole vector is written back,
		// which keeps the pivot's current world yaw and roll.
		Vector3 camera_pivot_eulerAngles = camera_pivot.eulerAngles;
		camera_pivot_eulerAngles.x = rotate_y;
		camera_pivot.eulerAngles = camera_pivot_eulerAngles;
	}

	public void OnGUI () {

	}

}
