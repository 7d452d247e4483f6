// The two scenes, which Unity would load from scene files: each level's builder makes its objects in
// code, with the inspector values that the scripts need. Art, sounds and animation clips are blank
// placeholders named after their field.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Scenes
{
	public static void Register()
	{
		Engine.AddLevel("mainmenu", MainMenu);
		Engine.AddLevel("FinalGamePlay", FinalGamePlay);
	}

	static void MainMenu()
	{
		var menu = Make("Mainmenu");
		Blanks(menu.AddComponent<Mainmenu>());
		menu.AddComponent<AudioSource>();
	}

	static void FinalGamePlay()
	{
		var info = Make("GameInfo");
		info.AddComponent<sc_game>();
		var weapons = Blanks(info.AddComponent<sc_weapon_info>());
		var sword = Make("Sword");
		var blade = sword.AddComponent<BoxCollider>();
		(blade.isTrigger, blade.center, blade.size) = (true, new Vector3(0, 0, 0.3f), new Vector3(0.05f, 0.05f, 0.6f));
		sword.AddComponent<sc_sword>();
		weapons.weapon_prefab = new[] { Prefab(sword).transform };
		var shield = Make("Shield");
		shield.tag = "shield";
		shield.AddComponent<BoxCollider>().size = new Vector3(0.2f, 0.2f, 0.05f);
		weapons.shield_prefab = new[] { Prefab(shield).transform };
		var roster = info.AddComponent<sc_unit_info>();
		var unit = Make("Unit");
		unit.AddComponent<sc_unit>();
		roster.unit_ob = Prefab(unit).transform;
		var clan = Make("Clan");
		clan.AddComponent<sc_clan>();
		roster.clan_ob = Prefab(clan).transform;
		roster.unit_name = Enumerable.Repeat("", 12).ToList();
		roster.clan_name = new List<string> { "", "" };

		var rig = Make("Camera");
		rig.AddComponent<sc_camera>();
		Make("Main Camera", Make("Pivot", rig.transform).transform).AddComponent<Camera>().tag = "MainCamera";
		for (int type = 1; type <= 2; type++) Make("Corner " + type).AddComponent<bord>().type = type;
		var deathCamera = Make("Death Camera", null, 0, 3, -4);
		deathCamera.AddComponent<Camera>();
		deathCamera.SetActive(false);
		var blood = Make("Blood");
		blood.AddComponent<destroyThisTimed>();
		Prefab(blood);

		var player = Fighter("Player", 1, Vector3.zero, 0, blood);
		var man = player.GetComponent<sc_man>();
		(man.placam, man.cam) = (rig, deathCamera);
		player.AddComponent<sc_player>();
		Blanks(player.AddComponent<Player_Health>());
		var gui = Blanks(player.AddComponent<GUI_Controller>());
		gui.Attack1Button = Button("Attack1Button", 784, 20, out gui.Attack1Texture);
		gui.DefenceButton = Button("DefenceButton", 904, 20, out gui.DefenceTexture);
		gui.ComboButton = Button("ComboButton", 784, 140, out gui.ComboTexture);
		gui.Attack2Button = Button("Attack2Button", 904, 140, out gui.Attack2Texture);
		gui.joystick = Make("Joystick");
		gui.googleads = Make("googleads");
		gui.googleads.SetActive(false);

		// Five bots around the player, facing it, the first in front of it, each far enough from the
		// next that its sword reaches the player and not a fellow bot.
		for (int i = 0; i < 5; i++)
		{
			float angle = i * 72, radians = angle * System.MathF.PI / 180;
			var bot = Fighter("Enemy " + (i + 1), 2, new Vector3(1.2f * System.MathF.Sin(radians), 0, 1.2f * System.MathF.Cos(radians)), angle + 180, blood);
			bot.AddComponent<sc_bot>();
			var body = bot.transform.GetChild(0).gameObject;
			body.AddComponent<Renderer>();
			Blanks(body.AddComponent<MaterialChanging>());
		}
	}

	/// <summary>A fighter tagged "man": its body (the Animation and the "Bip001" skeleton, in the child
	/// order that sc_man.LoadRagdoll reads) and the sword and shield holders on its hands.</summary>
	static GameObject Fighter(string name, int team, Vector3 position, float yaw, GameObject blood)
	{
		var root = Make(name);
		root.tag = "man";
		var body = Make("Body", root.transform);
		body.AddComponent<Animation>();
		root.AddComponent<CharacterController>().center = new Vector3(0, 1, 0);
		root.AddComponent<Rigidbody>();
		var man = Blanks(root.AddComponent<sc_man>());
		(man.team, man.blood) = (team, blood);
		var weapon = Blanks(root.AddComponent<sc_weapon>());
		var bip = Bone(body.transform, "Bip001", 0, 0, 0);
		Bone(bip, "Bip001 Footsteps", 0, 0, 0);
		var pelvis = Bone(bip, "Bip001 Pelvis", 0, 1, 0);
		Bone(Bone(pelvis, "Bip001 L Thigh", -0.1f, 0, 0), "Bip001 L Calf", 0, -0.45f, 0);
		Bone(Bone(pelvis, "Bip001 R Thigh", 0.1f, 0, 0), "Bip001 R Calf", 0, -0.45f, 0);
		var spine = Bone(Bone(Bone(pelvis, "Bip001 Spine", 0, 0.1f, 0), "Bip001 Spine1", 0, 0.2f, 0), "Bip001 Spine2", 0, 0.2f, 0);
		var neck = Bone(spine, "Bip001 Neck", 0, 0.1f, 0);
		Bone(Bone(neck, "Bip001 Head", 0, 0.1f, 0), "Bip001 HeadNub", 0, 0.2f, 0);
		weapon.shield_ob = Arm(neck, "L", -1, 0);
		weapon.weapon_ob = Arm(neck, "R", 1, 0.3f);
		root.transform.position = position;
		root.transform.eulerAngles = new Vector3(0, yaw, 0);
		return root;
	}

	static Transform Arm(Transform neck, string side, float x, float reach) =>
		Bone(Bone(Bone(Bone(neck, $"Bip001 {side} Clavicle", 0.1f * x, 0, 0), $"Bip001 {side} UpperArm", 0.2f * x, 0, 0),
			$"Bip001 {side} Forearm", 0, -0.25f, 0), $"Bip001 {side} Hand", 0, -0.25f, reach);

	static Transform Bone(Transform parent, string name, float x, float y, float z) => Make(name, parent, x, y, z).transform;

	static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
	{
		var g = new GameObject(name);
		g.transform.parent = parent;
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	static GameObject Prefab(GameObject g)
	{
		Engine.Asset(g);
		return g;
	}

	/// <summary>A touch button: its GUITexture on the screen's right, in pixels from the bottom left.</summary>
	static GameObject Button(string name, float x, float y, out GUITexture texture)
	{
		var g = Make(name);
		texture = g.AddComponent<GUITexture>();
		texture.pixelInset = new Rect(x, y, 100, 100);
		return g;
	}

	/// <summary>Gives each texture, sound, clip and style field a blank placeholder named after the
	/// field; an array gets three. Clips last 2 s, past every attack's key window.</summary>
	static T Blanks<T>(T component)
	{
		foreach (var f in typeof(T).GetFields())
		{
			var t = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
			if (t != typeof(Texture) && t != typeof(AudioClip) && t != typeof(AnimationClip) && t != typeof(GUIStyle)) continue;
			object Blank(string name)
			{
				if (t == typeof(GUIStyle)) return new GUIStyle { name = name };
				var asset = (Object)System.Activator.CreateInstance(t);
				asset.name = name;
				if (asset is AnimationClip clip) clip.length = 2;
				return asset;
			}
			if (!f.FieldType.IsArray) f.SetValue(component, Blank(f.Name));
			else
			{
				var blanks = System.Array.CreateInstance(t, 3);
				for (int i = 0; i < 3; i++) blanks.SetValue(Blank(f.Name + i), i);
				f.SetValue(component, blanks);
			}
		}
		return component;
	}
}
