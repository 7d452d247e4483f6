/*
 * Component with empty Start and Update; it has no effect.
 */
using UnityEngine;

[System.Serializable]
public class lookatplayer : MonoBehaviour
{
	
	void Start () 
	{
		
	}
	
	void Update () 
	{
	}
}
