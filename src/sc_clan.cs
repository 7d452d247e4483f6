/*
 * Holds a name and a list of unit transforms for one group, with no behavior of its own.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class sc_clan : MonoBehaviour
{
	public string _name;

	public List<Transform> unit = new List<Transform>();

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
