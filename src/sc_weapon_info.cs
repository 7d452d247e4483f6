/*
 * Builds, in Start, the weapon catalogue that sc_weapon copies from: four attack animations, one
 * sword that uses all four, and one shield. Each array grows through RuntimeServices.AddArrays,
 * which returns a new array holding the old elements plus the new one. Entries therefore keep the
 * order in which they are added, and anim[i].num equals i. The prefab and clip arrays, set through
 * serialization, supply the assets.
 */
using System;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class ClassWeapon {
	public int num;
	public Transform prefab;
	public List<AudioClip> sound_attack;
	public List<AudioClip> sound_attack_low;
	public List<AudioClip> sound_hit_shield;
	public Transform _transform;
	/// <summary>
	/// The indices in anim are the attack_anim_num values that sc_weapon picks; each entry gives a
	/// clip name and its hit window.
	/// </summary>
	public List<ClassAnim> anim;
	public float power;
	/// <summary>
	/// The lists are created here so callers can Add to them straight away.
	/// </summary>
	public ClassWeapon () {
		sound_attack = new List<AudioClip>();
		sound_attack_low = new List<AudioClip>();
		sound_hit_shield = new List<AudioClip>();
		anim = new List<ClassAnim>();
	}
}

[Serializable]
public class ClassShield {
	public int num;
	public Transform prefab;
	public float defence;
	public Transform _transform;
}

[Serializable]
public class ClassAnim {
	public int num;
	public string anim_name;
	/// <summary>
	/// Passed to sc_man.Damage as the hit reaction when the attacker is in front, while sc_weapon
	/// uses 3 for hits from behind.
	/// </summary>
	public int anim_damage_num;
	/// <summary>
	/// key_0 and key_1 bound, exclusively, the clip time in seconds during which the attack can
	/// hit; Attack_0 can hit between 0.8 and 1.3.
	/// </summary>
	public float key_0;
	public float key_1;
}

[Serializable]
public class sc_weapon_info : MonoBehaviour {

	public Transform[] weapon_prefab;
	public Transform[] shield_prefab;

	public AudioClip[] sound_attack;
	public AudioClip[] sound_attack_low;
	public AudioClip[] sound_hit_shield;

	public ClassWeapon[] weapon;
	public ClassShield[] shield;
	public ClassAnim[] anim;

	public void Start () {
		ClassAnim attack_0_an = new ClassAnim();
		attack_0_an.num = 0;
		attack_0_an.anim_name = "Attack_0_an";
		attack_0_an.anim_damage_num = 0;
		attack_0_an.key_0 = 0.8f;
		attack_0_an.key_1 = 1.3f;
		anim = (ClassAnim[])RuntimeServices.AddArrays(typeof(ClassAnim), anim, new ClassAnim[] {attack_0_an});
		
		ClassAnim attack_1_an = new ClassAnim();
		attack_1_an.num = 1;
		attack_1_an.anim_name = "Attack_1_an";
		attack_1_an.anim_damage_num = 1;
		attack_1_an.key_0 = 1.0f;
		attack_1_an.key_1 = 1.6f;
		anim = (ClassAnim[])RuntimeServices.AddArrays(typeof(ClassAnim), anim, new ClassAnim[] {attack_1_an});
		
		ClassAnim attack_2_an = new ClassAnim();
		attack_2_an.num = 2;
		attack_2_an.anim_name = "Attack_2_an";
		attack_2_an.anim_damage_num = 2;
		attack_2_an.key_0 = 1.0f;
		attack_2_an.key_1 = 1.6f;
		anim = (ClassAnim[])RuntimeServices.AddArrays(typeof(ClassAnim), anim, new ClassAnim[] {attack_2_an});
		
		ClassAnim attack_3_an = new ClassAnim();
		attack_3_an.num = 3;
		attack_3_an.anim_name = "Attack_3_an";
		attack_3_an.anim_damage_num = 0;
		attack_3_an.key_0 = 0.8f;
		attack_3_an.key_1 = 1.4f;
		anim = (ClassAnim[])RuntimeServices.AddArrays(typeof(ClassAnim), anim, new ClassAnim[] {attack_3_an});
	
		ClassWeapon sword_0 = new ClassWeapon();
		// Needs weapon_prefab[0], shield_prefab[0] and at least three clips in each sound array,
		// or the indexing throws.
		sword_0.prefab = weapon_prefab[0];
		sword_0._transform = null;
		sword_0.sound_hit_shield.Add(sound_hit_shield[0]);
		sword_0.sound_hit_shield.Add(sound_hit_shield[1]);
		sword_0.sound_hit_shield.Add(sound_hit_shield[2]);
		sword_0.sound_attack.Add(sound_attack[0]);
		sword_0.sound_attack.Add(sound_attack[1]);
		sword_0.sound_attack.Add(sound_attack[2]);
		sword_0.sound_attack_low.Add(sound_attack_low[0]);
		sword_0.sound_attack_low.Add(sound_attack_low[1]);
		sword_0.sound_attack_low.Add(sound_attack_low[2]);
		// sc_weapon passes this power of 10 to Damage on each landed hit.
		sword_0.power = 10;
		// Adding anim[0] through anim[3] in order keeps the sword's list index equal to each
		// anim's num.
		sword_0.anim.Add(anim[0]);
		sword_0.anim.Add(anim[1]);
		sword_0.anim.Add(anim[2]);
		sword_0.anim.Add(anim[3]);
		weapon = (ClassWeapon[])RuntimeServices.AddArrays(typeof(ClassWeapon), weapon, new ClassWeapon[] {sword_0});
	
		ClassShield shield_0 = new ClassShield();
		shield_0.prefab = shield_prefab[0];
		shield_0._transform = null;
		// ShieldGive copies this defence of 50 onto the character's ClassShield.
		shield_0.defence = 50;
		shield = (ClassShield[])RuntimeServices.AddArrays(typeof(ClassShield), shield, new ClassShield[] {shield_0});

	}
}
