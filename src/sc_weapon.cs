/*
 * Runs one character's sword attacks. Start caches sc_weapon_info from the GameInfo object along
 * with sc_man, then defers AfterStart through Invoke so that sc_weapon_info.Start can fill the
 * catalogue before WeaponGive and ShieldGive copy entry 0. Attack picks a random clip and arms a
 * single hit impulse. Update watches that clip's time, and inside its key_0 to key_1 window it
 * spends the impulse on the shield or body that sc_sword has flagged. It plays a sound and, for a
 * living body, starts its Damage coroutine. The fight flag stays set for 201 frames after the last
 * attack.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class sc_weapon : MonoBehaviour {
	private Transform game_info;
	private sc_weapon_info weapon_info_script;
	public Transform weapon_ob;
	public Transform shield_ob;
	public AudioClip sound_give_weapon;
	public AudioClip[] sound_attack;
	public List<ClassWeapon> weapon;
	public ClassShield shield;
	/// <summary>
	/// attack stays true while the chosen clip plays, and attack_impuls stays true while that
	/// attack can still land its one hit.
	/// </summary>
	public bool attack = false;
	public bool fight = false;
	/// <summary>
	/// hit_sword, hit_shield and hit_man are written by sc_sword's trigger callbacks on the blade.
	/// </summary>
	public bool hit_sword = false;
	public bool hit_shield = false;
	public Transform hit_man;
	public int attack_index= 0;
	public bool attack_impuls= false;
	private sc_man man_script;
	/// <summary>
	/// This counter runs in frames, not seconds, so fight lasts longer in real time at lower frame
	/// rates.
	/// </summary>
	private int fight_timer= 0;
	private int attack_anim_num= 0;
	private bool attack_active= false;
	private bool ignore_shield;

	public sc_weapon() {
		weapon = new List<ClassWeapon>();
	}
	
	public void Start () {
		game_info = GameObject.Find("GameInfo").transform;
		weapon_info_script = (sc_weapon_info)game_info.GetComponent(typeof(sc_weapon_info));

		man_script = (sc_man)GetComponent(typeof(sc_man));

		Invoke("AfterStart", 0);

	}

	public void AfterStart () {
		WeaponGive(0);
		ShieldGive(0);
	}


	public void Update () {

		// UnityEngine.Object converts to bool, so this block runs only when a CharacterController
		// is attached.
		if (GetComponent(typeof(CharacterController)))
		{
			if (attack)
			{
				// The attack, and its hit impulse, end as soon as its animation clip stops playing.
				if (!man_script.body.animation[weapon[0].anim[attack_anim_num].anim_name].enabled) { attack = false; attack_impuls = false; }


				// With Attack_1 (key_0 1.0, key_1 1.6), clip time 1.2 opens the window, while
				// exactly 1.0 keeps it closed because both bounds are strict.
				if (man_script.body.animation[weapon[0].anim[attack_anim_num].anim_name].time > weapon[0].anim[attack_anim_num].key_0 && man_script.body.animation[weapon[0].anim[attack_anim_num].anim_name].time < weapon[0].anim[attack_anim_num].key_1) attack_active = true; else attack_active = false;
				// Once the clip passes key_1, any unspent impulse is dropped, so a late contact
				// cannot land.
				if (man_script.body.animation[weapon[0].anim[attack_anim_num].anim_name].time > weapon[0].anim[attack_anim_num].key_1 && attack_impuls) attack_impuls = false;
				if (attack_active)
				{
					if (hit_shield && attack_impuls && !ignore_shield)
					{

						AudioSource.PlayClipAtPoint(weapon[0].sound_hit_shield[UnityEngine.Random.Range(0, weapon[0].sound_hit_shield.Count)], transform.position, 0.5f);
						// Range(0, 100) yields 0 to 99, so the first branch runs and spends the
						// impulse, and the body check below then finds no impulse left.
						int random_shield = UnityEngine.Random.Range(0, 100);
						if (random_shield < 100)
						{
							ignore_shield = false;
							attack_impuls = false;
						}
						else ignore_shield = true;
					}
					
					if (hit_sword && attack_impuls && ((sc_man)hit_man.GetComponent(typeof(sc_man))).health > 0)
					{
						Vector3 _hit_man_rot = hit_man.eulerAngles;
						// Compares the direction from the victim to the attacker with the victim's
						// facing. With victim yaw 0 and the attacker behind, the difference is
						// 180, so |180| > 90 selects reaction 3. An attacker in front gives 0 and
						// uses the clip's own anim_damage_num.
						Vector3 _to_attacker_rot = Quaternion.LookRotation(transform.position - hit_man.position).eulerAngles;
						Vector3 angle_diff = Angle180(_to_attacker_rot - _hit_man_rot);

						int new_anim_damage_num;
						if (Mathf.Abs(angle_diff.y) > 90) new_anim_damage_num = 3; else new_anim_damage_num = weapon[0].anim[attack_index].anim_damage_num;
						AudioSource.PlayClipAtPoint(weapon[0].sound_attack_low[UnityEngine.Random.Range(0, weapon[0].sound_attack_low.Count)], transform.position, 0.5f);
						// Damage receives the reaction worked out above, which also sets the damage.
						StartCoroutine(((sc_man)hit_man.GetComponent(typeof(sc_man))).Damage(weapon[0].power, transform.TransformDirection(Vector3.forward), 1000, new_anim_damage_num));
						
						// Spending the impulse limits each attack to one Damage call, even though
						// OnTriggerStay keeps hit_sword set every frame.
						attack_impuls = false;
					}
				}
			}


			if (fight)
			{
				fight_timer++;
				// For example, Attack resets the timer to 0, and fight is cleared on the 201st
				// Update after it.
				if (fight_timer > 200)
				{
					fight_timer = 0;
					fight = false;
				}
			}
			
		}

			
	}
	
	public void WeaponGive (int index) {
		AudioSource.PlayClipAtPoint(sound_give_weapon, transform.position, 0.5f);

		// The new record shares the catalogue's sound and anim lists by reference instead of
		// copying them.
		ClassWeapon _weapon = new ClassWeapon();
		_weapon.prefab = weapon_info_script.weapon[index].prefab;
		Transform weapon_instance = (Transform)Instantiate(_weapon.prefab, weapon_ob.position, weapon_ob.rotation);
		weapon_instance.parent = weapon_ob;
		_weapon.num = index;
		_weapon._transform = weapon_instance;
		_weapon.sound_hit_shield = weapon_info_script.weapon[index].sound_hit_shield;
		_weapon.sound_attack = weapon_info_script.weapon[index].sound_attack;
		_weapon.sound_attack_low = weapon_info_script.weapon[index].sound_attack_low;
		_weapon.power = weapon_info_script.weapon[index].power;
		_weapon.anim = weapon_info_script.weapon[index].anim;

		// Weapons are appended, but Update and Attack use only weapon[0], the first weapon given.
		weapon.Add(_weapon);

	}

	public void ShieldGive (int index) {

		ClassShield _shield = new ClassShield();
		_shield.prefab = weapon_info_script.shield[index].prefab;
		Transform shield_instance = (Transform)Instantiate(_shield.prefab, shield_ob.position, shield_ob.rotation);
		shield_instance.parent = shield_ob;
		_shield.num = index;
		_shield._transform = shield_instance;
		_shield.defence = weapon_info_script.shield[index].defence;

		// Each call replaces the previous shield record.
		shield = _shield;

	}
		
	public void Attack (int min, int max) {
		
		// Int Range excludes max, so Attack(0, 4) picks one of the four clips 0 to 3, and min
		// equal to max returns min.
		attack_anim_num = UnityEngine.Random.Range(min, max);
		attack_index = attack_anim_num;
		man_script.AddMixing(weapon[0].anim[attack_anim_num].anim_name, man_script.bip_spine);
		AudioSource.PlayClipAtPoint(sound_attack[UnityEngine.Random.Range(0, sound_attack.Length)], transform.position, 0.5f);
		attack_impuls = true;
		ignore_shield = false;
		
		attack = true;
		fight = true;
		fight_timer = 0;
	}

	/// <summary>
	/// Wraps each angle into -180 to 180 with one step of 360. That is enough for the difference of
	/// two eulerAngles, which lies between -360 and 360; for example, 350 - 10 = 340 becomes -20.
	/// </summary>
	public Vector3 Angle180 (Vector3 _rot) {
		float _rot_x = _rot.x;
		float _rot_y = _rot.y;
		float _rot_z = _rot.z;
		if (_rot_x > 180) _rot_x -= 360;
		if (_rot_y > 180) _rot_y -= 360;
		if (_rot_z > 180) _rot_z -= 360;
		if (_rot_x < -180) _rot_x += 360;
		if (_rot_y < -180) _rot_y += 360;
		if (_rot_z < -180) _rot_z += 360;
		return new Vector3(_rot_x, _rot_y, _rot_z);
	}
	
	
}
