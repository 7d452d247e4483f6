/*
 * Drives a computer-controlled fighter. Start caches its own movement and weapon components.
 * FindEnemy then reschedules itself every second while the fighter lives, and picks the nearest
 * living unit of another team. Update counts frames toward a random attack delay and runs toward
 * the target or idles. Within 2 units it also turns toward the target, attacks and may block. Both
 * methods share the enemy fields, which Update reads only after FindEnemy has filled them.
 */
using System;
using UnityEngine;

[Serializable]
public class sc_bot : MonoBehaviour
{
	private Transform game_info;

	private sc_game game_script;

	private sc_man man_script;

	private sc_man enemy_man_script;

	private sc_weapon enemy_weapon_script;

	private sc_weapon weapon_script;

	private Transform enemy;

	private Vector3 enemy_angle;

	private Vector3 enemy_angle_diff;

	private float enemy_distance;

	private int attack_timer;

	private int attack_timer_max;

	private bool can_attack;

	private int defence_random;

	private bool defence;

	private int defence_timer;

	public Transform tempenemy;

	public virtual void Start()
	{
		game_info = GameObject.Find("GameInfo").transform;
		game_script = (sc_game)game_info.GetComponent(typeof(sc_game));
		man_script = (sc_man)transform.GetComponent(typeof(sc_man));
		weapon_script = (sc_weapon)transform.GetComponent(typeof(sc_weapon));
		// The first search waits one second, so Update idles until a target exists.
		Invoke("FindEnemy", 1f);
	}

	public virtual void Update()
	{
		if (man_script.kill)
		{
			return;
		}
		// The attack delay is counted in frames. attack_timer_max starts at 0, so an attack is
		// allowed on the first frame. With p_quickly 60 the next delay is drawn from 0 to 19,
		// since integer Range excludes its maximum.
		if (!weapon_script.attack && !can_attack)
		{
			attack_timer++;
			if (attack_timer >= attack_timer_max)
			{
				attack_timer = 0;
				attack_timer_max = UnityEngine.Random.Range(0, (100 - man_script.p_quickly) / 2);
				can_attack = true;
			}
		}
		if (enemy && enemy_man_script.health > 0)
		{
			enemy_distance = Vector3.Distance(transform.position, enemy.position);
			enemy_angle = Quaternion.LookRotation(enemy.position - transform.position).eulerAngles;
			// Angle180 maps the difference into -180..180, so a target at 350 degrees seen from 10
			// degrees gives -20.
			enemy_angle_diff = Angle180(enemy_angle - transform.eulerAngles);
			if (enemy_distance > 1.2f)
			{
				man_script.Run(transform.TransformDirection(Vector3.forward), enemy_angle.y);
			}
			else
			{
				man_script.Idle();
			}
			// Turning, attacking and blocking happen only within 2 units and while the fighter is
			// able to act.
			if (!man_script.can_doing || enemy_distance >= 2f)
			{
				return;
			}
			Vector3 eulerAngles = transform.eulerAngles;
			eulerAngles.y = Quaternion.Slerp(transform.rotation, Quaternion.Euler(enemy_angle), 5f * Time.deltaTime).eulerAngles.y;
			transform.eulerAngles = eulerAngles;
			if (!weapon_script.attack && can_attack && !defence)
			{
				weapon_script.Attack(0, 2);
				can_attack = false;
				// The roll gives 0 to 4; when it is at or below p_defence, the next enemy strike
				// may be blocked.
				defence_random = UnityEngine.Random.Range(0, 5);
			}
			// A block starts only while the enemy strike is live and the enemy lies within 30
			// degrees of the fighter's facing.
			if (!defence && enemy_weapon_script.attack_impuls && defence_random <= man_script.p_defence && Mathf.Abs(enemy_angle_diff.y) < 30f)
			{
				defence = true;
			}
			if (defence)
			{
				man_script.Defence();
				weapon_script.attack = false;
				weapon_script.attack_impuls = false;
				defence_timer++;
				// The block ends after 130 - p_quickly frames or when the enemy strike ends. The
				// new roll of 0 to 109 makes another block less likely until the next own attack
				// rolls 0 to 4 again.
				if (defence_timer > 130 - man_script.p_quickly || !enemy_weapon_script.attack_impuls)
				{
					defence_timer = 0;
					defence = false;
					defence_random = UnityEngine.Random.Range(0, 110);
				}
			}
		}
		else
		{
			man_script.Idle();
		}
	}

	public virtual bool FindEnemy()
	{
		if (!man_script.kill)
		{
			Invoke("FindEnemy", 1f);
		}
		// A living target is kept, so a new search happens only when there is none or it has died.
		if (enemy && enemy_man_script.health > 0)
		{
			return false;
		}
		float nearest_distance = 1000f;
		Transform nearest = null;
		// Fall back to the object named Player, if there is one, when no nearer living opponent
		// lies within 1000 units.
		GameObject player = GameObject.Find("Player");
		if (player) nearest = player.transform;
		for (int i = 0; i < game_script.unit.Count; i++)
		{
			Transform unit_transform = game_script.unit[i];
			// Units on the fighter's own team and dead units are skipped; on equal distance the
			// earlier unit in the list wins.
			if (((sc_man)unit_transform.GetComponent(typeof(sc_man))).team != man_script.team && ((sc_man)unit_transform.GetComponent(typeof(sc_man))).health > 0)
			{
				float distance = Vector3.Distance(transform.position, unit_transform.position);
				if (distance < nearest_distance)
				{
					nearest = unit_transform;
					nearest_distance = distance;
				}
			}
		}
		tempenemy = nearest;
		if (nearest)
		{
			enemy = nearest;
			enemy_man_script = (sc_man)enemy.GetComponent(typeof(sc_man));
			enemy_weapon_script = (sc_weapon)enemy.GetComponent(typeof(sc_weapon));
		}
		return false;
	}

	/// <summary>
	/// Shifts each component by one full turn toward the range -180..180; values beyond ±540 stay
	/// outside it.
	/// </summary>
	public virtual Vector3 Angle180(Vector3 _rot)
	{
		float x = _rot.x;
		float y = _rot.y;
		float z = _rot.z;
		if (x > 180f)
		{
			x -= 360f;
		}
		if (y > 180f)
		{
			y -= 360f;
		}
		if (z > 180f)
		{
			z -= 360f;
		}
		if (x < -180f)
		{
			x += 360f;
		}
		if (y < -180f)
		{
			y += 360f;
		}
		if (z < -180f)
		{
			z += 360f;
		}
		return new Vector3(x, y, z);
	}

	public virtual void OnGUI()
	{
	}

	public virtual void Main()
	{
	}
}
