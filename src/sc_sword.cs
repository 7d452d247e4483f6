/*
 * Reports contacts from this sword trigger to the sc_weapon on the root object. While it overlaps
 * a collider tagged man, it sets hit_sword and hit_man. A collider tagged shield under another
 * root sets hit_shield, and leaving either collider clears the matching flag.
 */
using System;
using UnityEngine;

[Serializable]
public class sc_sword : MonoBehaviour {
	
	public void OnTriggerStay (Collider collision) {
		// Colliders on the sword's own root are skipped, so the wielder never counts as a hit.
		if (collision.transform != transform.root)
		{
			if (collision.transform.tag == "man")
			{
				((sc_weapon)transform.root.GetComponent(typeof(sc_weapon))).hit_sword = true;
				((sc_weapon)transform.root.GetComponent(typeof(sc_weapon))).hit_man = collision.transform;
			}
			if (collision.transform.tag == "shield" && collision.transform.root != transform.root)
			{
				((sc_weapon)transform.root.GetComponent(typeof(sc_weapon))).hit_shield = true;
			}
		}
	}

	public void OnTriggerExit (Collider collision) {
		if (collision.transform != transform.root)
		{
			if (collision.transform.tag == "man")
			{
				((sc_weapon)transform.root.GetComponent(typeof(sc_weapon))).hit_sword = false;
			}
			// Exiting clears the flags but leaves hit_man pointing at the last body touched;
			// sc_weapon checks hit_sword before using it.
			if (collision.transform.tag == "shield" && collision.transform.root != transform.root)
			{
				((sc_weapon)transform.root.GetComponent(typeof(sc_weapon))).hit_shield = false;
			}
		}
	}

}
