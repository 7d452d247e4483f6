/*
 * Spawns clan and unit prefabs as children of this object and records them in the clan and unit
 * lists. Start fills the name tables, then creates clan 0 and one unit in it. CreateClan must run
 * before CreateUnit for any index, because CreateUnit reads clan[_clan]. Each unit's name comes
 * from GiveName, which scans the units already registered.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ClassClan {
	public string name;
}

[Serializable]
public class ClassUnit {
	public string name;
}

[Serializable]
public class sc_unit_info : MonoBehaviour {
	public Transform unit_ob;
	public Transform clan_ob;
	public List<string> clan_name;
	public List<string> unit_name;
	public List<Transform> unit;
	public List<Transform> clan;
	public sc_unit_info() {
		
		clan_name = new List<string>();
		unit_name = new List<string>();
		unit = new List<Transform>();
		clan = new List<Transform>();
	}
	
	public void Start() {
		// Indexed assignment requires unit_name to already hold at least 12 entries and clan_name
		// at least 2, from serialized data, because a List indexer throws instead of growing.
		unit_name[0] = "СПАРТАК";
		unit_name[1] = "ВАРОН";
		unit_name[2] = "КРИКС";
		unit_name[3] = "ГРОН";
		unit_name[4] = "ФЕОКЛ";
		unit_name[5] = "ЛУРТЗ";
		unit_name[6] = "АРАГОРН";
		unit_name[7] = "ЛЕГОЛАС";
		unit_name[8] = "ТЕОДЕН";
		unit_name[9] = "ГИМЛИ";
		unit_name[10] = "ФАРАМИР";
		unit_name[11] = "ЭОМИР";
		
		clan_name[0] = "БАТИАТ";
		clan_name[1] = "ЛУКРЕЦИЙ";

		CreateClan(clan_name[0]);
		CreateUnit(0);
	}

	public void Update() {
	}

	public void CreateUnit(int _clan) {
		Transform unit_ob_instance = (Transform)Instantiate(unit_ob);
		unit_ob_instance.parent = transform;
		// The unit prefab must carry an sc_unit whose unit record is not null, since GiveName
		// writes to its name.
		sc_unit _unit = (sc_unit)unit_ob_instance.GetComponent(typeof(sc_unit));
		// Naming happens before the instance is added to unit, so the new unit's own name is not
		// counted as taken.
		GiveName(_unit);
		unit.Add(unit_ob_instance);
		((sc_clan)clan[_clan].GetComponent(typeof(sc_clan))).unit.Add(unit_ob_instance);
	}
	
	public void CreateClan(string _name) {
		Transform clan_instance = (Transform)Instantiate(clan_ob);
		clan_instance.parent = transform;
		sc_clan _clan = (sc_clan)clan_instance.GetComponent(typeof(sc_clan));
		_clan._name = _name;
		clan.Add(clan_instance);
	}
	
	/// <summary>
	/// Gives the first name in list order not held by a registered unit. When every name is taken it
	/// falls back to unit_name[0], so duplicates appear.
	/// </summary>
	public void GiveName(sc_unit _unit_script) {
		// For example, names A, B and C with units already named A and C give B; the index stays 0
		// when every name is in use.
		int name_num = 0;
		for (int i = 0; i < unit_name.Count; i++) {
			bool name_used = false;
			for (int j = 0; j < unit.Count; j++) {
				if (unit_name[i] == ((sc_unit)unit[j].GetComponent(typeof(sc_unit))).unit.name) name_used = true;
			}
			if (!name_used)
			{
				name_num = i;
				break;
			}
		}
		_unit_script.unit.name = unit_name[name_num];
	}
	
}
