/*
 * Checks the rules under the round's jobs: damage by reaction, the blade's live window, game over,
 * pause against the combo timer, how a bot picks its target, and unit naming. Each test sets state
 * directly, often through static fields, then advances frames through Host.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules and branches that the jobs rest on.</summary>
public class RuleTests
{
	/// <summary>
	/// Any running component can host the Damage coroutine, and here it is Enemy 2's weapon. The
	/// player loses 10 whatever the reaction, while an enemy loses 5 at reaction 1. Control returns
	/// within 32 frames.
	/// </summary>
	[Theory]
	[InlineData("Player", 3, 90, 100)]
	[InlineData("Enemy 1", 1, 100, 95)]
	public void PlayerLosesTenForAnyReactionAnEnemyFiveForReactionsBelowThree(string name, int reaction, int playerBar, int enemyBar)
	{
		Host.Fight();
		var man = Host.Get<sc_man>(name);
		Host.Get<sc_weapon>("Enemy 2").StartCoroutine(man.Damage(10, Vector3.forward, 1000, reaction));
		Assert.Equal(name == "Player" ? playerBar : enemyBar, man.health);
		Assert.Equal((playerBar, enemyBar), (Player_Health.playerhealth, Player_Health.enemyhealth));
		Assert.True(man.body.animation[man.damage_anim[reaction]].enabled);
		Assert.False(man.can_doing);
		Host.Run("frames 32");
		Assert.True(man.can_doing);
	}

	[Fact]
	public void BladeIsLiveOnlyInsideTheKeyWindow()
	{
		Host.Fight();
		var enemy = Host.Get<sc_man>("Enemy 1");
		enemy.transform.position = new Vector3(0, 0, 5);
		// The enemy is out of reach for the first 13 frames of the swing and moved into reach
		// afterwards, so any damage would mean the blade stayed live past its window.
		Host.Run("touch 830 70 1\nframes 13");
		enemy.transform.position = new Vector3(0, 0, 1.2f);
		Host.Run("frames 6");
		Assert.Equal(100, enemy.health);
		Assert.False(Host.Get<sc_weapon>("Player").attack_impuls);
	}

	[Fact]
	public void GameOverHidesThePlayButtonsAndBarsFreezesTimeAndBlocksTouches()
	{
		Host.Fight();
		// With gameover set, one frame freezes time and hides the bars and the pause button. The
		// touch is ignored and the GameOver pref is written as 0.
		GUI_Controller.gameover = true;
		var shown = Host.Run("frames 1\ntouch 830 70 1\nshow");
		Assert.False(Host.Get<sc_weapon>("Player").attack);
		Assert.Equal(0, Time.timeScale);
		Assert.DoesNotContain("healthbar", shown);
		Assert.DoesNotContain("PauseButton", shown);
		Assert.Contains("pref GameOver 0", shown);
	}

	[Fact]
	public void PauseStopsTheComboPopupsTimer()
	{
		Host.Fight();
		sc_man.counter = 5;
		// The popup normally lasts at most 91 frames, yet it still shows after 120 paused frames,
		// so paused frames do not count toward its timer.
		Host.Run("frames 1\nclick 950 300\nframes 120\nclick 500 330");
		Assert.Contains("texture ComboPopup", Host.Run("frames 1\nshow"));
	}

	[Fact]
	public void BotTakesTheNearestLivingOpponentElseThePlayer()
	{
		Host.Load(1);
		var rival = Host.Get<sc_man>("Enemy 2");
		(rival.team, rival.transform.position) = (1, new Vector3(0.5f, 0, 1.2f));
		var bot = Host.Get<sc_bot>("Enemy 1");
		Host.Run("frames 31");
		Assert.Equal("Enemy 2", bot.tempenemy.name);
		rival.health = 0;
		Host.Run("frames 30");
		Assert.Equal("Player", bot.tempenemy.name);
		Host.Load(1);
		GameObject.Find("Player").SetActive(false);
		Host.Get<sc_man>("Enemy 2").team = 1;
		Host.Run("frames 31");
		Assert.Equal("Enemy 2", Host.Get<sc_bot>("Enemy 1").tempenemy.name);
	}

	[Fact]
	public void NewUnitGetsTheFirstFreeNameElseTheFirstName()
	{
		Host.Load(1);
		Host.Run("frames 1");
		var roster = Host.Get<sc_unit_info>("GameInfo");
		// Renaming unit 0 frees its old name, and the next unit takes it. Ten more units use up
		// the rest, so the twelve names sorted by index equal unit_name. The thirteenth unit finds
		// no free name and takes the first.
		roster.unit[0].GetComponent<sc_unit>().unit.name = "КРИКС";
		roster.CreateUnit(0);
		Assert.Equal("СПАРТАК", roster.unit[1].GetComponent<sc_unit>().unit.name);
		for (int i = 0; i < 10; i++) roster.CreateUnit(0);
		Assert.Equal(roster.unit_name, roster.unit.Select(u => u.GetComponent<sc_unit>().unit.name).OrderBy(n => roster.unit_name.IndexOf(n)));
		roster.CreateUnit(0);
		Assert.Equal("СПАРТАК", roster.unit[12].GetComponent<sc_unit>().unit.name);
	}
}
