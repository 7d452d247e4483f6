/*
 * Drives the main menu level through Host's typed commands and checks what it prints: the scaled
 * layout, what each button does, and the back key.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void MenuIsLaidOutFor1024x768AndScaledToTheScreen()
	{
		Host.Load(0);
		// At 2048x1536, twice the 1024x768 layout, every rectangle doubles, so play's 1488,668 is
		// 744,334 at the base size.
		var shown = Host.Run("screen 2048 1536\nframes 1\nshow");
		Assert.Contains("texture screentexture (x:0, y:0, width:2048, height:1536)", shown);
		Assert.Contains("texture logo (x:80, y:160, width:1054, height:540)", shown);
		Assert.Contains("button play (x:1488, y:668, width:552, height:208)", shown);
		Assert.Contains("button more (x:1348, y:968, width:552, height:208)", shown);
		Assert.Contains("button share (x:1488, y:1268, width:552, height:208)", shown);
	}

	[Fact]
	public void PlayClicksShowsTheIndicatorAndLoadsTheFight()
	{
		Host.Load(0);
		// At 1024x768 the play button spans x 744 to 1020 and y 334 to 438, so 800,380 falls
		// inside it.
		var printed = Host.Run("click 800 380");
		Assert.Contains("sound buttonSound\nactivity indicator Small\nlevel loaded: FinalGamePlay", printed);
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void MoreGamesAndShareOpenTheirStoreAddresses()
	{
		Host.Load(0);
		// These points hit more (y 484 to 588) and share (y 634 to 738), and neither leaves level
		// 0.
		Assert.Contains("open https://play.google.com/store/apps/developer?id=Example+Games", Host.Run("click 800 530"));
		Assert.Contains("sound button\nopen https://play.google.com/store/apps/details?id=com.example.arenagame", Host.Run("click 800 680"));
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void BackKeyQuitsAndEndsTheRun()
	{
		Host.Load(0);
		// Quitting ends the run, so the show that follows prints nothing of the menu.
		var printed = Host.Run("frames 1\nkey Escape 1\nshow");
		Assert.Contains("quit", printed);
		Assert.DoesNotContain("level mainmenu", printed);
	}
}
