/*
 * Start sets enable to true and count to zero before any Update reads Player_Health.enemyhealth.
 */
using System;
using UnityEngine;

[Serializable]
public class Counter : MonoBehaviour {
	private int count;
	public GameObject man;
	private bool enable;

	public void Start () {
		 enable = true;
		count = 0;
	}
	
	public void Update () {
		if (Player_Health.enemyhealth <= 0)
		{
		}
	}
}
