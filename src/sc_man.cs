/*
 * Drives one humanoid fighter, the player or an enemy, by animating its body, moving it, taking
 * hits and turning it into a physics ragdoll on death. Start registers the unit with the sc_game
 * component on the "GameInfo" object, builds the ragdoll colliders, rigidbodies and joints,
 * switches them off, and sets up the animation clips. Other code calls Idle, Run or Go, Defence
 * and the Damage coroutine. Damage writes the shared static health values in Player_Health, and
 * Update gives control back once the hit clip ends. OnGUI shows the win image once the enemy's
 * shared health drops to zero.
 */
using System;
using System.Linq;
using UnityEngine;
using System.Collections;

[Serializable]
public class sc_man : MonoBehaviour
{
	/// <summary>
	/// Each clip is added in Start to the body's Animation under a name equal to its field name,
	/// and the other methods play clips by that string.
	/// </summary>
	public AnimationClip Idle_an;
	public AnimationClip Walk_an;
	public AnimationClip Run_an;
	public AnimationClip Idle_attack_an;
	public AnimationClip Attack_0_an;
	public AnimationClip Attack_1_an;
	public AnimationClip Attack_2_an;
	public AnimationClip Attack_3_an;
	public AnimationClip Damage_0_an;
	public AnimationClip Damage_1_an;
	public AnimationClip Damage_2_an;
	public AnimationClip Damage_3_an;
	public AnimationClip Defence_0_an;
	public AnimationClip Counter_attack_0_an;
	public bool kill = false;
	public AudioClip[] sound_death;
	public AudioClip[] sound_hit_man;
	/// <summary>
	/// Start appends the four damage clip names to whatever the inspector holds, so _anim_num 0 to
	/// 3 reaches Damage_0_an to Damage_3_an only when the array starts empty.
	/// </summary>
	public string[] damage_anim;
	private Transform game_info;
	/// <summary>
	/// Found on the "GameInfo" object in Start, so a scene without that object fails in Start.
	/// </summary>
	private sc_game game_script;
	private sc_weapon weapon_script;
	public Transform body;
	public Transform bip;
	public Transform BipPelvis;
	public Transform BipLThigh;
	public Transform BipLCalf;
	public Transform BipRThigh;
	public Transform BipRCalf;
	public Transform bip_spine;
	public Transform BipSpine1;
	public Transform BipSpine2;
	public Transform BipNeck;
	public Transform BipHead;
	public Transform BipHeadNub;
	public Transform BipLClavicle;
	public Transform BipLUpperArm;
	public Transform BipLForearm;
	public Transform BipLHand;
	public Transform BipRClavicle;
	public Transform BipRUpperArm;
	public Transform BipRForearm;
	public Transform BipRHand;
	public int team = 1;
	public int max_health = 100;
	public int health = 100;
	/// <summary>
	/// Set to "idle" or "run" by Idle and Run.
	/// </summary>
	public string doing = "idle";
	/// <summary>
	/// Cleared by DamageMove while a hit reaction plays and set again by Update when the damage
	/// clip is no longer enabled.
	/// </summary>
	public bool can_doing = true;
	/// <summary>
	/// Integer attack-speed stat; Start divides it with integer division to scale the attack clip
	/// speeds.
	/// </summary>
	public int p_quickly = 100;
	public int p_defence = 100;
	private float speed = 5;
	private float max_speed = 6;
	private float gravity = 9.81f;
	private int rotation_speed = 10;
	/// <summary>
	/// True from DamageMove until Update sees the chosen damage clip has stopped, and
	/// damage_anim_num is the index into damage_anim of that clip.
	/// </summary>
	private bool damage = false;
	private int damage_anim_num;
	private bool dead = false;
	public GameObject blood;
	[NonSerialized]
	public static int counter = 0;
	/// <summary>
	/// On the player's death, placam is switched off and cam is switched on.
	/// </summary>
	public GameObject cam;
	public GameObject placam;
	/// <summary>
	/// Reference screen size the GUI is drawn for; OnGUI scales by the real screen size over these
	/// values.
	/// </summary>
	public float originalWidth = 1024.0f;
	public float originalHeight = 768.0f;
	public Vector3 scale;
	public Texture Congrates;
	
	public void Start ()
	{
		// Order matters here: weapon_script and game_script are needed by later calls, and
		// LoadRagdoll must add the bone components before Ragdoll looks them up.
		game_info = GameObject.Find("GameInfo").transform;
		weapon_script = (sc_weapon)GetComponent(typeof(sc_weapon));
		game_script = (sc_game)game_info.GetComponent(typeof(sc_game));
		game_script.unit.Add(transform);
		
		LoadRagdoll();
		// Passing false leaves the bone colliders off and the bone rigidbodies kinematic, so the
		// animation drives the skeleton until death.
		Ragdoll(false);
		
		body.animation.AddClip (Idle_an,"Idle_an");
		body.animation.AddClip (Walk_an,"Walk_an");
		body.animation.AddClip (Idle_attack_an,"Idle_attack_an");
		body.animation.AddClip (Attack_0_an,"Attack_0_an");
		body.animation.AddClip (Attack_1_an,"Attack_1_an");
		body.animation.AddClip (Attack_2_an,"Attack_2_an");
		body.animation.AddClip (Attack_3_an,"Attack_3_an");
		body.animation.AddClip (Damage_0_an,"Damage_0_an");
		body.animation.AddClip (Damage_1_an,"Damage_1_an");
		body.animation.AddClip (Damage_2_an,"Damage_2_an");
		body.animation.AddClip (Damage_3_an,"Damage_3_an");
		body.animation.AddClip (Defence_0_an,"Defence_0_an");
		body.animation.AddClip (Counter_attack_0_an,"Counter_attack_0_an");
		
		body.animation["Attack_0_an"].speed = 1+p_quickly/30;
		body.animation["Attack_1_an"].speed = 1+p_quickly/30;
		body.animation["Attack_2_an"].speed = 1+p_quickly/30;
		body.animation["Attack_3_an"].speed = 1+p_quickly/50;
		body.animation["Defence_0_an"].speed = 1+p_quickly/30;
		body.animation["Counter_attack_0_an"].speed = 1+p_quickly/30;
		body.animation["Damage_0_an"].speed = 2;
		body.animation["Damage_1_an"].speed = 2;
		body.animation["Damage_2_an"].speed = 2;
		body.animation["Damage_3_an"].speed = 2;
		
		// These clips play once and stop. Defence relies on this and holds its clip at half length
		// instead of letting it loop.
		body.animation["Attack_0_an"].wrapMode = WrapMode.Once;
		body.animation["Attack_1_an"].wrapMode = WrapMode.Once;
		body.animation["Attack_2_an"].wrapMode = WrapMode.Once;
		body.animation["Attack_3_an"].wrapMode = WrapMode.Once;
		body.animation["Defence_0_an"].wrapMode = WrapMode.Once;
	
		damage_anim = damage_anim.Concat(new string[] { "Damage_0_an" }).ToArray();
		damage_anim = damage_anim.Concat(new string[] { "Damage_1_an" }).ToArray();
		damage_anim = damage_anim.Concat(new string[] { "Damage_2_an" }).ToArray();
		damage_anim = damage_anim.Concat(new string[] { "Damage_3_an" }).ToArray();
		// Start sets the "Congratulations" pref to 2 for each unit, and OnGUI sets it to 1 on a
		// win.
		PlayerPrefs.SetInt("Congratulations",2);
		
	}
	
	public void OnTriggerEnter ( Collider collision  ){}
	
	public void Update ()
	
	{
		// Moving down by gravity * deltaTime each frame gives a steady fall of 9.81 units per
		// second, not an accelerating one.
		if (GetComponent<CharacterController>() != null)
		{
			(GetComponent(typeof (UnityEngine.CharacterController)) as CharacterController).Move(new Vector3(0, -gravity * Time.deltaTime, 0));
			// The damage clip is looked up by the index DamageMove stored. Once its state stops
			// being enabled, the unit may act again.
			if (damage && !body.animation[damage_anim[damage_anim_num]].enabled)
			{
				can_doing = true;
				damage = false;
			}
		}

	}
	
	
	public void LateUpdate ()
	{
	}

	
	public void Idle ()
	{
		doing = "idle";
		// The clip depends on weapon_script.fight, so sc_weapon must be on the same object.
		if (!weapon_script.fight) body.animation.CrossFade("Idle_an");
		else body.animation.CrossFade("Idle_attack_an");
	}
	
	public void Run ( Vector3 _direction , float _rotation_y  )
	
	{
		doing = "run";
		Go(_direction, _rotation_y);
	}
	
	
	public void Go ( Vector3 _direction , float _rotation_y  )
	{
		// An object named "Player" is not moved or turned here and only gets the walk clip.
		if (name != "Player")
		{
			
			(GetComponent(typeof (UnityEngine.CharacterController)) as CharacterController).Move(_direction * Time.deltaTime * speed);
			// Slerp with t = rotation_speed * deltaTime turns part of the way each frame: at 60
			// fps t is about 0.17, so about a sixth of the remaining angle is covered, and only
			// the Y angle of the result is kept.
			float rotationY = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0f, _rotation_y, 0f), rotation_speed * Time.deltaTime).eulerAngles.y;
			Vector3 angles = transform.eulerAngles;
			angles.y = rotationY;
			transform.eulerAngles = angles;
		}
		body.animation.CrossFade("Walk_an");
	}
	
	public void Defence ()
	{
		// The defence clip is mixed onto the spine bone only, so the legs keep whatever
		// lower-layer clip is playing.
		AddMixing("Defence_0_an", bip_spine);
		// While Defence is called the clip holds at its middle: once its time reaches half the
		// clip length it is kept there.
		if (body.animation["Defence_0_an"].time >= body.animation["Defence_0_an"].length / 2) body.animation["Defence_0_an"].time = body.animation["Defence_0_an"].length / 2;
	}
	
	public IEnumerator Damage ( float power , Vector3 rot , float force , int _anim_num  )
	{
		// Range with int bounds excludes the upper bound, so any clip in sound_hit_man can be
		// picked, and the array needs at least one entry.
		AudioSource.PlayClipAtPoint(sound_hit_man[UnityEngine.Random.Range(0, sound_hit_man.Length)], transform.position, 0.5f);
		DamageMove(_anim_num);
		// The player loses 10 whatever _anim_num is, and a non-player loses 5 for hits 0 to 2 and
		// 7 for hit 3; each also lowers the matching static in Player_Health.
		if (name == "Player") {
			Player_Health.playerhealth -= 10;
			health = health-10;
			Instantiate(blood, transform.position, Quaternion.identity);
		}
		if (_anim_num == 0 && name != "Player") {
			Player_Health.enemyhealth -= 5;
			health = health -5;
			Instantiate (blood, transform.position, Quaternion.identity);
		}
		if (_anim_num == 1 && name != "Player") {
			Player_Health.enemyhealth -= 5;
			health = health -5 ;
			Instantiate (blood, transform.position, Quaternion.identity);
		}
		if (_anim_num == 2 && name != "Player") {
			Player_Health.enemyhealth -= 5;
			health = health -5 ;
			Instantiate (blood, transform.position, Quaternion.identity);
		}
		if (_anim_num == 3 && name != "Player") {
			Player_Health.enemyhealth -= 7;
			health = health - 7;
			Instantiate (blood, transform.position, Quaternion.identity);
		}
		// Death switches to the ragdoll, which also disables this script, then pushes the root
		// rigidbody along rot scaled by force.
		if (health <= 0)
		{	
			Ragdoll(true);
			AudioSource.PlayClipAtPoint(sound_death[UnityEngine.Random.Range(0, sound_death.Length)], transform.position, 0.5f);
			GUI_Controller.hidetextures = true;
			kill = true;
			rigidbody.AddForce(rot * force);
			// After five seconds a dead enemy is counted, renamed, deactivated, and the shared
			// enemy health is reset to 100 for the next enemy.
			yield return new WaitForSeconds(5);
			if (transform.name != "Player")
			{
				counter = counter + 1;
				transform.name = "deadbody";
				if (transform.name == "deadbody")
				gameObject.SetActive(false);
				Player_Health.enemyhealth = 100;
			}
			// For the player the cameras are swapped at once, and the game-over flag is raised
			// three seconds later.
			if (transform.name == "Player")
			{
				placam.SetActive(false);
				cam.SetActive(true);
				yield return new WaitForSeconds(3);
				GUI_Controller.gameover = true;
			}
		}
	}
	
	public void DamageMove (  int _anim_num  )
	{
		// A hit cancels any attack in progress on the weapon and locks out actions until Update
		// sees the damage clip end.
		weapon_script.attack = false;
		weapon_script.attack_impuls = false;
		damage = true;
		can_doing = false;
		damage_anim_num = _anim_num;
		AddMixing(damage_anim[damage_anim_num], bip_spine);
	}
	
	/// <summary>
	/// Layer 10 lies above the default layer 0 of the other clips, so a mixed clip overrides them
	/// on _bip and, by the usual recursive mixing, the bones under it.
	/// </summary>
	public void AddMixing (  string _anim , UnityEngine.Transform _bip  )
	{
		AnimationState _anim_state = body.animation[_anim];
		_anim_state.layer = 10;
		_anim_state.AddMixingTransform( _bip);
		body.animation.CrossFade(_anim);
	}
	
	/// <summary>
	/// Only the mixing bone is removed; the clip is not stopped here.
	/// </summary>
	public void RemoveMixing (  string _anim , UnityEngine.Transform _bip  )
	{
		AnimationState _anim_state = body.animation[_anim];
		_anim_state.layer = 10;
		_anim_state.RemoveMixingTransform( _bip);
	}
	
	/// <summary>
	/// Shifts each component by one turn into the range -180 to 180: 270 becomes -90 and -200
	/// becomes 160. Only one shift is made, so 600 gives 240.
	/// </summary>
	public Vector3 Angle_180 (  Vector3 _rot  )
	{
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
	
	/// <summary>
	/// active true swaps to physics: the controller, the body's Animation and this script turn off,
	/// the root rigidbody and bone rigidbodies stop being kinematic, and the bone colliders turn
	/// on; false reverses all of it.
	/// </summary>
	public void Ragdoll (  bool active  )
	{
		(GetComponent(typeof (UnityEngine.CharacterController)) as CharacterController).enabled = !active;
		(body.GetComponent(typeof (UnityEngine.Animation)) as Animation).enabled = !active;
		(GetComponent(typeof (UnityEngine.Rigidbody)) as Rigidbody).isKinematic = !active;
		(GetComponent(typeof (sc_man)) as sc_man).enabled = !active;
		(bip.GetComponent(typeof (UnityEngine.BoxCollider)) as Collider).enabled = active;
		(BipLThigh.GetComponent(typeof (UnityEngine.CapsuleCollider)) as Collider).enabled = active;
		(BipRThigh.GetComponent(typeof (UnityEngine.CapsuleCollider)) as Collider).enabled = active;
		(BipLCalf.GetComponent(typeof (UnityEngine.CapsuleCollider)) as Collider).enabled = active;
		(BipRCalf.GetComponent(typeof (UnityEngine.CapsuleCollider)) as Collider).enabled = active;
		(BipSpine2.GetComponent(typeof (UnityEngine.CapsuleCollider)) as Collider).enabled = active;
		(BipHead.GetComponent(typeof (UnityEngine.CapsuleCollider)) as Collider).enabled = active;
		(BipLUpperArm.GetComponent(typeof (UnityEngine.CapsuleCollider)) as Collider).enabled = active;
		(BipRUpperArm.GetComponent(typeof (UnityEngine.CapsuleCollider)) as Collider).enabled = active;
		(BipLForearm.GetComponent(typeof (UnityEngine.CapsuleCollider)) as Collider).enabled = active;
		(BipRForearm.GetComponent(typeof (UnityEngine.CapsuleCollider)) as Collider).enabled = active;
		(bip.GetComponent(typeof (UnityEngine.Rigidbody)) as Rigidbody).isKinematic = !active;
		(BipLThigh.GetComponent(typeof (UnityEngine.Rigidbody)) as Rigidbody).isKinematic = !active;
		(BipRThigh.GetComponent(typeof (UnityEngine.Rigidbody)) as Rigidbody).isKinematic = !active;
		(BipLCalf.GetComponent(typeof (UnityEngine.Rigidbody)) as Rigidbody).isKinematic = !active;
		(BipRCalf.GetComponent(typeof (UnityEngine.Rigidbody)) as Rigidbody).isKinematic = !active;
		(BipSpine2.GetComponent(typeof (UnityEngine.Rigidbody)) as Rigidbody).isKinematic = !active;
		(BipHead.GetComponent(typeof (UnityEngine.Rigidbody)) as Rigidbody).isKinematic = !active;
		(BipLUpperArm.GetComponent(typeof (UnityEngine.Rigidbody)) as Rigidbody).isKinematic = !active;
		(BipRUpperArm.GetComponent(typeof (UnityEngine.Rigidbody)) as Rigidbody).isKinematic = !active;
		(BipLForearm.GetComponent(typeof (UnityEngine.Rigidbody)) as Rigidbody).isKinematic = !active;
		(BipRForearm.GetComponent(typeof (UnityEngine.Rigidbody)) as Rigidbody).isKinematic = !active;
	}
	
	/// <summary>
	/// Bones are found by child position, not name, so the rig must keep this order: body is the
	/// first child, pelvis is child 1 of Bip001, and thighs, spine, head and arms sit at the
	/// indices used below.
	/// </summary>
	public void LoadRagdoll ()
	{
		body = transform.GetChild(0);
		bip = body.FindChild("Bip001");
		BipPelvis = bip.GetChild(1);
		BipLThigh = BipPelvis.GetChild(0);
		BipLCalf = BipLThigh.GetChild(0);
		BipRThigh = BipPelvis.GetChild(1);
		BipRCalf = BipRThigh.GetChild(0);
		bip_spine = BipPelvis.GetChild(2);
		BipSpine1 = bip_spine.GetChild(0);
		BipSpine2 = BipSpine1.GetChild(0);
		BipNeck = BipSpine2.GetChild(0);
		BipHead = BipNeck.GetChild(0);
		BipHeadNub = BipHead.GetChild(0);
		BipLClavicle = BipNeck.GetChild(1);
		BipLUpperArm = BipLClavicle.GetChild(0);
		BipLForearm = BipLUpperArm.GetChild(0);
		BipLHand = BipLForearm.GetChild(0);
		BipRClavicle = BipNeck.GetChild(2);
		BipRUpperArm = BipRClavicle.GetChild(0);
		BipRForearm = BipRUpperArm.GetChild(0);
		BipRHand = BipRForearm.GetChild(0);
		// Each bone part gets a collider, a rigidbody and a joint to its parent, and the joint
		// connects to the parent's rigidbody, so the rigidbodies must exist first.
		BoxCollider myCollider = bip.gameObject.AddComponent(typeof (UnityEngine.BoxCollider)) as BoxCollider;
		myCollider.center = new Vector3(0f, 0f, 0.1f);
		myCollider.size = new Vector3(0.11f, 0.13f, 0.12f);
		
		// The last argument is the capsule axis: 0 is local X and 2 is local Z.
		AddCapsule(BipLThigh, new Vector3(-0.08f, 0f, 0f), 0.045f, 0.22f, 0);
		AddCapsule(BipRThigh, new Vector3(-0.08f, 0f, 0f), 0.045f, 0.22f, 0);
		AddCapsule(BipLCalf, new Vector3(-0.14f, 0f, 0f), 0.04f, 0.22f, 0);
		AddCapsule(BipRCalf, new Vector3(-0.14f, 0f, 0f), 0.04f, 0.22f, 0);
		AddCapsule(BipSpine2, new Vector3(-0.05f, 0f, 0f), 0.05f, 0.25f, 2);
		AddCapsule(BipHead, new Vector3(-0.028f, 0.01f, 0f), 0.04f, 0.1f, 0);
		AddCapsule(BipLUpperArm, new Vector3(-0.05f, 0f, -0.01f), 0.03f, 0.14f, 0);
		AddCapsule(BipRUpperArm, new Vector3(-0.05f, 0f, 0.01f), 0.03f, 0.14f, 0);
		AddCapsule(BipLForearm, new Vector3(-0.07f, 0f, -0.01f), 0.025f, 0.16f, 0);
		AddCapsule(BipRForearm, new Vector3(-0.07f, 0f, 0.01f), 0.025f, 0.16f, 0);
		
		bip.gameObject.AddComponent(typeof (UnityEngine.Rigidbody));
		BipLThigh.gameObject.AddComponent(typeof (UnityEngine.Rigidbody));
		BipRThigh.gameObject.AddComponent(typeof (UnityEngine.Rigidbody));
		BipLCalf.gameObject.AddComponent(typeof (UnityEngine.Rigidbody));
		BipRCalf.gameObject.AddComponent(typeof (UnityEngine.Rigidbody));
		BipSpine2.gameObject.AddComponent(typeof (UnityEngine.Rigidbody));
		BipHead.gameObject.AddComponent(typeof (UnityEngine.Rigidbody));
		BipLUpperArm.gameObject.AddComponent(typeof (UnityEngine.Rigidbody));
		BipRUpperArm.gameObject.AddComponent(typeof (UnityEngine.Rigidbody));
		BipLForearm.gameObject.AddComponent(typeof (UnityEngine.Rigidbody));
		BipRForearm.gameObject.AddComponent(typeof (UnityEngine.Rigidbody));
		
		CharacterJoint joint = null;
		Vector3 axis;
		
		joint = bip.gameObject.AddComponent(typeof (UnityEngine.CharacterJoint)) as CharacterJoint;
		// The pelvis joint hangs from the root object's Rigidbody, so the root needs one.
		joint.connectedBody = transform.rigidbody;
		// Only the x part of the joint's axis is changed; y and z keep their current values.
		axis = joint.axis; axis.x = 0; joint.axis = axis;
		joint.swingAxis = new Vector3(-1f, 0f, 0f);
		SetLimits(joint, -80, 80, 40);
		
		joint = BipSpine2.gameObject.AddComponent(typeof (UnityEngine.CharacterJoint)) as CharacterJoint;
		joint.connectedBody = bip.rigidbody;
		axis = joint.axis; axis.x = 1; joint.axis = axis;
		joint.swingAxis = new Vector3(-1f, 0f, 0f);
		SetLimits(joint, -20, 20, 10);
		
		joint = BipHead.gameObject.AddComponent(typeof (UnityEngine.CharacterJoint)) as CharacterJoint;
		joint.connectedBody = BipSpine2.rigidbody;
		axis = joint.axis; axis.x = -1; joint.axis = axis;
		// A zero swing axis and equal 25-degree twist limits hold the head almost fixed to the
		// upper spine.
		joint.swingAxis = new Vector3(0f, 0f, 0f);
		SetLimits(joint, 25, 25, 0);
		
		joint = BipLUpperArm.gameObject.AddComponent(typeof (UnityEngine.CharacterJoint)) as CharacterJoint;
		joint.connectedBody = BipSpine2.rigidbody;
		axis = joint.axis; axis.x = 1; joint.axis = axis;
		joint.swingAxis = new Vector3(0f, -1f, 0f);
		SetLimits(joint, -70, 10, 50);
		
		joint = BipRUpperArm.gameObject.AddComponent(typeof (UnityEngine.CharacterJoint)) as CharacterJoint;
		joint.connectedBody = BipSpine2.rigidbody;
		axis = joint.axis; axis.x = 1; joint.axis = axis;
		joint.swingAxis = new Vector3(0f, -1f, 0f);
		SetLimits(joint, -70, 10, 50);
		
		joint = BipLForearm.gameObject.AddComponent(typeof (UnityEngine.CharacterJoint)) as CharacterJoint;
		joint.connectedBody = BipLUpperArm.rigidbody;
		axis = joint.axis; axis.x = 0; joint.axis = axis;
		joint.swingAxis = new Vector3(0f, 0f, 1f);
		SetLimits(joint, -90, 0, 0);
		
		joint = BipRForearm.gameObject.AddComponent(typeof (UnityEngine.CharacterJoint)) as CharacterJoint;
		joint.connectedBody = BipRUpperArm.rigidbody;
		axis = joint.axis; axis.x = 0; joint.axis = axis;
		joint.swingAxis = new Vector3(0f, 0f, 1f);
		SetLimits(joint, -90, 0, 0);
		
		joint = BipLThigh.gameObject.AddComponent(typeof (UnityEngine.CharacterJoint)) as CharacterJoint;
		joint.connectedBody = bip.rigidbody;
		joint.axis = new Vector3(0f, 0f, 1f);
		joint.swingAxis = new Vector3(0f, 1f, 0f);
		SetLimits(joint, -20, 20, 30);
		
		joint = BipRThigh.gameObject.AddComponent(typeof (UnityEngine.CharacterJoint)) as CharacterJoint;
		joint.connectedBody = bip.rigidbody;
		joint.axis = new Vector3(0f, 0f, 1f);
		joint.swingAxis = new Vector3(0f, 1f, 0f);
		SetLimits(joint, -20, 20, 30);
		
		joint = BipLCalf.gameObject.AddComponent(typeof (UnityEngine.CharacterJoint)) as CharacterJoint;
		joint.connectedBody = BipLThigh.rigidbody;
		joint.axis = new Vector3(0f, 0f, 1f);
		joint.swingAxis = new Vector3(0f, 1f, 0f);
		SetLimits(joint, -80, 0, 0);
		
		joint = BipRCalf.gameObject.AddComponent(typeof (UnityEngine.CharacterJoint)) as CharacterJoint;
		joint.connectedBody = BipRThigh.rigidbody;
		joint.axis = new Vector3(0f, 0f, 1f);
		joint.swingAxis = new Vector3(0f, 1f, 0f);
		SetLimits(joint, -80, 0, 0);
	}
	
	/// <summary>
	/// direction uses the CapsuleCollider axis index: 0 X, 1 Y, 2 Z.
	/// </summary>
	private static void AddCapsule ( Transform _bone , Vector3 _center , float _radius , float _height , int _direction )
	{
		CapsuleCollider myCollider = _bone.gameObject.AddComponent(typeof (UnityEngine.CapsuleCollider)) as CapsuleCollider;
		myCollider.center = _center;
		myCollider.radius = _radius;
		myCollider.height = _height;
		myCollider.direction = _direction;
	}
	
	private static void SetLimits ( CharacterJoint _joint , float _low_twist , float _high_twist , float _swing1 )
	{
		// SoftJointLimit is a struct, so each limit is read, changed and written back; changing
		// the copy alone would leave the joint unchanged.
		SoftJointLimit limit = _joint.lowTwistLimit;
		limit.limit = _low_twist;
		_joint.lowTwistLimit = limit;
		limit = _joint.highTwistLimit;
		limit.limit = _high_twist;
		_joint.highTwistLimit = limit;
		limit = _joint.swing1Limit;
		limit.limit = _swing1;
		_joint.swing1Limit = limit;
	}
	
	public void OnGUI()
	{
		// Screen size over reference size: a 2048 by 1536 screen gives a scale of 2 on both axes,
		// so rects below are laid out in 1024 by 768 units.
		scale.x = Screen.width/originalWidth; // calculate hor scale
		scale.y = Screen.height/originalHeight; // calculate vert scale
		scale.z = 1;
		var svMat = GUI.matrix; // save current matrix
		// substitute matrix - only scale is altered from standard
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
		//if the enemy is dead,
		if (Player_Health.enemyhealth <= 0)
		{
			//display your congratulations image
			Debug.Log("adsfasdfasdfasdf");
			// Only the player draws the image. The else below belongs to the inner health test, so
			// with full health the image is drawn at y 450 and otherwise at y 150.
			if (transform.name == "Player")
			if (Player_Health.playerhealth >= 100)
			{
				// x = 512 - 350 = 162 centers the 700-wide image in the 1024-wide reference
				// screen.
				GUI.DrawTexture(new Rect((originalWidth/2)-350,450, 700, 164), Congrates);
				//flags that you won
				PlayerPrefs.SetInt("Congratulations", 1);
				Debug.Log("joystick called");
			}
			else
			{
				GUI.DrawTexture(new Rect((originalWidth/2)-350,150, 700, 164), Congrates);
				PlayerPrefs.SetInt("Congratulations", 1);
				
			}
		}
		
	}
}
