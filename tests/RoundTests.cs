/*
 * Drives the fight level through typed commands and checks each job of the round: the start gate,
 * touch buttons, ragdoll setup, hits, deaths, health bars, pause, combo, bot behaviour, camera and
 * roster. Host.Fight loads level 1, holds the bots still unless asked, and clicks Start, so most
 * tests begin mid-round. Static fields such as sc_man.counter and Player_Health are set directly
 * to reach a state without playing up to it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test a job of the fight level, through its scene and typed input.</summary>
public class RoundTests
{
	/// <summary>
	/// Looks up a fighter's sc_man by object name: "Player" or one of the bots "Enemy 1" to "Enemy
	/// 5".
	/// </summary>
	static sc_man Man(string name) => Host.Get<sc_man>(name);

	[Fact]
	public void RoundStartsBehindTheStartButton()
	{
		Host.Load(1);
		// Before Start, a touch at 830,70 must not swing, and the hint strip and StartButton fill
		// the bottom of the screen.
		var before = Host.Run("touch 830 70 1\nshow");
		Assert.Contains("ad: start YOUR_HEYZAP_PUBLISHER_ID", before);
		Assert.Contains("texture combo_hint (x:0, y:618, width:1024, height:150)", before);
		Assert.Contains("button StartButton (x:764, y:648, width:220, height:100)", before);
		Assert.DoesNotContain("object Joystick", before);
		Assert.DoesNotContain("guitexture", before);
		Assert.False(Host.Get<sc_weapon>("Player").attack);

		// StartButton spans x 764 to 984 and y 648 to 748, so 870,700 hits it. Host.Fight clicks
		// the same point.
		var after = Host.Run("click 870 700\nframes 1\nshow\ntouch 830 70 1");
		Assert.DoesNotContain("combo_hint", after);
		Assert.Contains("object Joystick", after);
		Assert.Contains("guitexture Attack1Button", after);
		Assert.Contains("guitexture DefenceButton", after);
		Assert.Contains("guitexture Attack2Button", after);
		Assert.DoesNotContain("guitexture ComboButton", after);
		Assert.Contains("pref GameOver 1", after);
		Assert.True(Host.Get<sc_weapon>("Player").attack);
	}

	[Fact]
	public void TouchesSwingDefendAndComboOnceUnlocked()
	{
		// Touch points used here: 830,70 swings, 950,190 swings with index 1 or 2, 950,70 defends,
		// and 830,190 is the combo, which does nothing while sc_man.counter is below 5.
		Host.Fight();
		var weapon = Host.Get<sc_weapon>("Player");
		var body = Man("Player").body.animation;
		Host.Run("touch 830 70 1");
		Assert.True(body[weapon.weapon[0].anim[weapon.attack_index].anim_name].enabled);
		Host.Run("frames 20\ntouch 950 190 1");
		Assert.True(weapon.attack);
		Assert.InRange(weapon.attack_index, 1, 2);
		Host.Run("frames 20\ntouch 950 70 1");
		Assert.True(body["Defence_0_an"].enabled);
		Host.Run("frames 20\ntouch 830 190 1");
		Assert.False(weapon.attack);
		// Five falls unlock the combo, and the next touch on its spot sets attack index 3 and
		// plays Attack_3_an.
		sc_man.counter = 5;
		Host.Run("frames 1\ntouch 830 190 1");
		Assert.Equal(3, weapon.attack_index);
		Assert.True(body["Attack_3_an"].enabled);
	}

	[Fact]
	public void FightersJoinTheListBuildARagdollSwitchedOffAndTakeTheirArms()
	{
		// All six units join the list: the player and Enemy 1 to 5. Each ragdoll bone starts
		// kinematic with its collider off, and its joints are linked thigh to calf, while the
		// CharacterController does the moving.
		Host.Load(1);
		Host.Run("frames 1");
		Assert.Equal(6, Host.Get<sc_game>("GameInfo").unit.Count);
		var man = Man("Enemy 1");
		Assert.True(man.GetComponent<CharacterController>().enabled);
		Assert.False(man.bip.GetComponent<BoxCollider>().enabled);
		Assert.False(man.BipHead.GetComponent<CapsuleCollider>().enabled);
		Assert.True(man.BipLCalf.rigidbody.isKinematic);
		Assert.Equal(man.BipLThigh.rigidbody, man.BipLCalf.GetComponent<CharacterJoint>().connectedBody);
		Assert.Equal(-80, man.BipLCalf.GetComponent<CharacterJoint>().lowTwistLimit.limit);
		Assert.Equal(4, man.body.animation["Attack_0_an"].speed);
		Assert.Equal(3, man.body.animation["Attack_3_an"].speed);
		Assert.Equal(WrapMode.Once, man.body.animation["Defence_0_an"].wrapMode);
		Assert.Equal(new[] { "Damage_0_an", "Damage_1_an", "Damage_2_an", "Damage_3_an" }, man.damage_anim);
		// The weapon prefabs are cloned as the first child of each hand and placed at the hand's
		// position.
		Assert.Equal("Sword(Clone)", man.BipRHand.GetChild(0).name);
		Assert.Equal("Shield(Clone)", man.BipLHand.GetChild(0).name);
		Assert.Equal(man.BipRHand.position, man.BipRHand.GetChild(0).position);
	}

	[Fact]
	public void HitFromTheFrontHurtsOnceBleedsAndReacts()
	{
		Host.Fight();
		// Counter 5 makes the combo available. One frame lets its button appear before the touch,
		// and 14 frames carry the swing to contact. A front hit takes 5 points and plays reaction
		// 0.
		sc_man.counter = 5;
		var enemy = Man("Enemy 1");
		var printed = Host.Run("frames 1\ntouch 830 190 1\nframes 14");
		Assert.Equal(95, enemy.health);
		Assert.Equal(95, Player_Health.enemyhealth);
		Assert.True(enemy.body.animation["Damage_0_an"].enabled);
		Assert.Contains("sound sound_hit_man", printed);
		Assert.True(GameObject.Find("Blood(Clone)"));
		// The blood clone is expected to be gone within 150 more frames.
		Host.Run("frames 150");
		Assert.False(GameObject.Find("Blood(Clone)"));
	}

	[Fact]
	public void HitFromBehindPlaysReactionThreeForSeven()
	{
		Host.Fight();
		var enemy = Man("Enemy 1");
		// Zeroing the enemy's rotation makes this a hit from behind, which costs 7 points and
		// plays reaction 3 instead of 0.
		enemy.transform.eulerAngles = Vector3.zero;
		Host.Run("touch 950 190 1\nframes 14");
		Assert.Equal(93, enemy.health);
		Assert.True(enemy.body.animation["Damage_3_an"].enabled);
		Assert.False(enemy.body.animation["Damage_0_an"].enabled);
	}

	[Fact]
	public void ShieldContactBlocksTheSwing()
	{
		Host.Fight();
		var enemy = Man("Enemy 1");
		// The enemy's shield is placed 0.3 units along +z from the player's sword. The swing then
		// plays the shield sound and leaves health at 100.
		enemy.BipLHand.GetChild(0).position = Man("Player").BipRHand.GetChild(0).position + new Vector3(0, 0, 0.3f);
		var printed = Host.Run("touch 830 70 1\nframes 14");
		Assert.Contains("sound sound_hit_shield", printed);
		Assert.Equal(100, enemy.health);
	}

	[Fact]
	public void HealthBarsAreTwoAndAHalfUnitsAPointAndPerfectShowsAtAFlawlessWin()
	{
		Host.Fight();
		(Player_Health.playerhealth, Player_Health.enemyhealth) = (40, 20);
		var shown = Host.Run("frames 1\nshow");
		Assert.Contains("texture healthbar (x:112, y:135, width:100, height:47)", shown);
		Assert.Contains("texture E_healthbar (x:664, y:140, width:50, height:47)", shown);
		Assert.DoesNotContain("Perfect", shown);
		(Player_Health.playerhealth, Player_Health.enemyhealth) = (100, 0);
		Assert.Contains("texture Perfect (x:162, y:150, width:700, height:164)", Host.Run("frames 1\nshow"));
		(Player_Health.playerhealth, Player_Health.enemyhealth) = (0, 100);
		Assert.Contains("texture Perfect", Host.Run("frames 1\nshow"));
	}

	[Fact]
	public void EnemyFallsIsRemovedAfterFiveSecondsAndCounts()
	{
		Host.Fight();
		var enemy = Man("Enemy 1");
		(enemy.health, Player_Health.enemyhealth) = (5, 5);
		var printed = Host.Run("touch 830 70 1\nframes 14\nshow");
		Assert.Contains("sound sound_death", printed);
		Assert.Contains("texture Congrates (x:162, y:450, width:700, height:164)", printed);
		Assert.True(enemy.kill);
		Assert.False(enemy.enabled);
		Assert.False(enemy.GetComponent<CharacterController>().enabled);
		Assert.False(enemy.BipHead.rigidbody.isKinematic);
		Assert.True(enemy.BipHead.GetComponent<CapsuleCollider>().enabled);
		Assert.NotEqual(Vector3.zero, enemy.rigidbody.velocity);
		// After 140 frames the fall is not yet counted. By 150 frames the body is renamed deadbody
		// and hidden, sc_man.counter is 1, and the enemy bar is back to 100.
		Host.Run("frames 140");
		Assert.Equal(0, sc_man.counter);
		Host.Run("frames 10");
		Assert.Equal("deadbody", enemy.name);
		Assert.False(enemy.gameObject.activeSelf);
		Assert.Equal(1, sc_man.counter);
		Assert.Equal(100, Player_Health.enemyhealth);
	}

	[Fact]
	public void PlayerFallsThenTheDeathCameraThenTheFailedScreen()
	{
		Host.Fight();
		var player = Man("Player");
		(player.health, Player_Health.playerhealth) = (10, 10);
		Host.Get<sc_bot>("Enemy 1").enabled = true;
		Host.Run("frames 60");
		Assert.True(player.kill);
		Assert.False(player.GetComponent<CharacterController>().enabled);
		Host.Run("frames 150");
		Assert.False(player.placam.activeSelf);
		Assert.True(player.cam.activeSelf);
		Assert.Equal(1, Time.timeScale);
		var shown = Host.Run("frames 90\nshow");
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("texture Failed", shown);
		Assert.Contains("button RestartButton (x:364, y:304, width:296, height:110)", shown);
		Assert.Contains("button MenuButton (x:364, y:464, width:296, height:110)", shown);
		Assert.Contains("object googleads", shown);
		Assert.Contains("level loaded: FinalGamePlay", Host.Run("click 500 350"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void PauseFreezesTimeShowsAnAdAndOffersResumeRetryAndMenu()
	{
		Host.Fight();
		// The point 950,300 opens pause, which sets the time scale to 0 and shows an interstitial.
		// 500,330 lies in ResumeButton (y 284 to 394) and 500,570 in MenuButton (y 524 to 634).
		var shown = Host.Run("click 950 300\nshow");
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("ad: interstitial shown", shown);
		Assert.Contains("texture Pause", shown);
		Assert.Contains("button ResumeButton (x:364, y:284, width:296, height:110)", shown);
		Assert.Contains("button RestartButton (x:364, y:404, width:296, height:110)", shown);
		Assert.Contains("button MenuButton (x:364, y:524, width:296, height:110)", shown);
		Assert.DoesNotContain("object Joystick", shown);
		Assert.DoesNotContain("texture Pause", Host.Run("click 500 330\nframes 1\nshow"));
		Assert.Equal(1, Time.timeScale);
		Assert.Contains("level loaded: mainmenu", Host.Run("click 950 300\nclick 500 570"));
	}

	[Fact]
	public void ComboPopsUpAtFiveFallsAndTheRoundIsWonAtFifty()
	{
		Host.Fight();
		// Counter 5 shows the combo popup for more than 86 and at most 91 frames. It is centred:
		// (1024 - 723) / 2 gives x 150.5. Counter 50 wins the round and hides the bars, and its
		// menu button (y 534 to 644) takes the click at 500,580.
		sc_man.counter = 5;
		var shown = Host.Run("frames 1\nshow");
		Assert.Contains("texture ComboPopup (x:150.5, y:150, width:723, height:169)", shown);
		Assert.Contains("guitexture ComboButton", shown);
		Assert.Contains("texture ComboPopup", Host.Run("frames 85\nshow"));
		Assert.DoesNotContain("ComboPopup", Host.Run("frames 5\nshow"));
		sc_man.counter = 50;
		shown = Host.Run("frames 2\nshow");
		Assert.Contains("texture Succeed (x:112, y:80, width:800, height:400)", shown);
		Assert.Contains("button RestartButton (x:364, y:404, width:296, height:110)", shown);
		Assert.Contains("button MenuButton (x:364, y:534, width:296, height:110)", shown);
		Assert.DoesNotContain("healthbar", shown);
		Assert.Contains("object googleads", shown);
		Assert.Contains("level loaded: mainmenu", Host.Run("click 500 580"));
	}

	[Fact]
	public void BotRunsToThePlayerStopsAttacksAndBlocks()
	{
		Host.Load(1);
		// Only Enemy 1 stays active, 4 units from the player at the origin. Its run stops between
		// 1.05 and 1.2 units away.
		foreach (var other in new[] { "Enemy 2", "Enemy 3", "Enemy 4", "Enemy 5" }) GameObject.Find(other).SetActive(false);
		var bot = Host.Get<sc_bot>("Enemy 1");
		bot.transform.position = new Vector3(0, 0, 4);
		Host.Run("click 870 700\nframes 50");
		Assert.Equal("Player", bot.tempenemy.name);
		Assert.InRange(Vector3.Distance(bot.transform.position, Vector3.zero), 1.05f, 1.2f);
		Host.Run("frames 20");
		Assert.True(Player_Health.playerhealth < 100);
		// A player swing makes the bot defend instead of attack. Once the player defends, the bot
		// drops its guard within 30 frames.
		Host.Run("frames 20\ntouch 830 70 1\nframes 1");
		Assert.True(Man("Enemy 1").body.animation["Defence_0_an"].enabled);
		Assert.False(Host.Get<sc_weapon>("Enemy 1").attack);
		Host.Run("touch 950 70 1\nframes 30");
		Assert.False(Man("Enemy 1").body.animation["Defence_0_an"].enabled);
		// In a fresh fight, the bot swing started by Attack(0, 2) lands while the player is
		// swinging. It costs the player ten and leaves the player's blade not live.
		Host.Fight();
		Host.Get<sc_weapon>("Enemy 1").Attack(0, 2);
		Host.Run("frames 2\ntouch 950 190 1\nframes 14");
		Assert.Equal(90, Player_Health.playerhealth);
		Assert.False(Host.Get<sc_weapon>("Player").attack_impuls);
	}

	[Fact]
	public void CameraRigFollowsTurnsPitchesZoomsAndFlies()
	{
		Host.Fight();
		var rig = GameObject.Find("Camera").transform;
		var pivot = rig.GetChild(0);
		var camera = pivot.GetChild(0);
		Assert.Equal(new Vector3(0, 1.2f, -2).ToString(), camera.localPosition.ToString());
		Man("Player").transform.position = new Vector3(3, 0, 0);
		// One frame of Mouse X at 2 moves the rig onto the player and turns it 10 degrees. Pitch
		// stops at 90 and at 270 under large Mouse Y input, and two frames of scroll bring the
		// camera from z -2 to -1.
		Host.Run("axis Mouse X 2 1");
		Assert.Equal(new Vector3(3, 0, 0).ToString(), rig.position.ToString());
		Assert.Equal(10, rig.eulerAngles.y, 2);
		Host.Run("axis Mouse Y -10 5");
		Assert.Equal(90, pivot.eulerAngles.x, 1);
		Host.Run("axis Mouse Y 30 4");
		Assert.Equal(270, pivot.eulerAngles.x, 1);
		Host.Run("axis Mouse ScrollWheel 1 2");
		Assert.Equal(-1, camera.localPosition.z, 3);
		// With no target, W flies the rig along its 10-degree heading. Three frames move it one
		// unit, so x gains sin(10°).
		rig.GetComponent<sc_camera>().target = null;
		Host.Run("key W 3");
		Assert.Equal(3 + System.MathF.Sin(System.MathF.PI / 18), rig.position.x, 3);
	}

	[Fact]
	public void PlayerIdlesAndFightIdlesAfterASwing()
	{
		Host.Fight();
		var body = Man("Player").body.animation;
		Assert.True(body["Idle_an"].enabled);
		// Twenty frames after a swing, the player settles into the fight idle instead of the plain
		// idle.
		Host.Run("touch 830 70 1\nframes 20");
		Assert.True(body["Idle_attack_an"].enabled);
		Assert.False(body["Idle_an"].enabled);
	}

	[Fact]
	public void RosterNamesItsFightersAndGivesEachNewUnitAFreeName()
	{
		// Names come from unit_name and clan_name, and the first clan holds the same list as the
		// roster. A new unit gets a name that no unit has yet, and unit 0 keeps its own.
		Host.Load(1);
		Host.Run("frames 1");
		var roster = Host.Get<sc_unit_info>("GameInfo");
		Assert.Equal("ЭОМИР", roster.unit_name[11]);
		Assert.Equal("ЛУКРЕЦИЙ", roster.clan_name[1]);
		Assert.Equal("БАТИАТ", roster.clan[0].GetComponent<sc_clan>()._name);
		Assert.Equal("СПАРТАК", roster.unit[0].GetComponent<sc_unit>().unit.name);
		Assert.Equal(roster.unit, roster.clan[0].GetComponent<sc_clan>().unit);
		roster.CreateUnit(0);
		Assert.Equal("ВАРОН", roster.unit[1].GetComponent<sc_unit>().unit.name);
		Assert.Equal("СПАРТАК", roster.unit[0].GetComponent<sc_unit>().unit.name);
	}

	[Fact]
	public void CornerMarkersSitEightUnitsInFrontOfTheCameraAtTheBottomCorners()
	{
		Host.Load(1);
		// The two corners share y -3.4 and z 6 and mirror each other in x.
		var shown = Host.Run("frames 1\nshow");
		Assert.Contains("object Corner 1 (-6.2, -3.4, 6.0)", shown);
		Assert.Contains("object Corner 2 (6.2, -3.4, 6.0)", shown);
	}

	[Fact]
	public void BotBodiesWearOneOfTheirTextures()
	{
		// MaterialChanging gives the body a texture from its own myTextures list.
		Host.Load(1);
		Host.Run("frames 1");
		var skin = Man("Enemy 2").body.GetComponent<MaterialChanging>();
		Assert.Contains(skin.renderer.material.mainTexture, skin.myTextures);
	}
}
