/*
 * Checks MainMenu through the host's load, frames, click and quit commands, mostly by reading
 * PlayerPrefs and which named objects are open. It covers the coin display, the menu and tab
 * buttons, buying and selecting spinners and backgrounds, the rate link, ad rewards and the timed
 * MoreCoins button. Saved values start empty, so each test saves the coins it needs before
 * loading.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class MainMenuTests : Game
{
	[Fact]
	public void MenuShowsSavedCoins()
	{
		PlayerPrefs.SetInt("Coins", 120);
		Do("load MainMenu", "frames 1");
		Assert.Equal("120", TextOf("Coins"));
	}

	[Fact]
	public void ButtonsOpenMenusCloseTheLastAndSwitchTabs()
	{
		Do("load MainMenu", "frames 1", "click Spinners");
		Assert.True(Open("SpinnersMenu"));
		// Close shuts only the menu opened last, so the spinners menu stays open.
		Do("click Backgrounds", "click Close");
		Assert.True(Open("SpinnersMenu"));
		Assert.False(Open("BackgroundsMenu"));
		string[] tabs = { "CommonTab", "RareTab", "EpicTab", "BackgroundsMenu" };
		// Each tab button leaves exactly one of the four tabs open: Common, Rare and Epic open
		// their own tabs, and BackgroundsTab opens BackgroundsMenu.
		foreach (string button in new[] { "Rare", "Epic", "BackgroundsTab", "Common" })
		{
			Do("click " + button);
			Assert.Equal(tabs.Where(Open), new[] { tabs[Array.IndexOf(new[] { "Common", "Rare", "Epic", "BackgroundsTab" }, button)] });
		}
	}

	[Fact]
	public void BuyingASpinnerChargesOnceAndSelectingSwapsTheSelection()
	{
		PlayerPrefs.SetInt("Coins", 300);
		Do("load MainMenu", "frames 1", "click Spinners", "frames 1", "click Spinner1");
		// Spinner1 costs 100: the 300 coins become 200, both in the saved value and on screen.
		Assert.Equal(200, PlayerPrefs.GetInt("Coins"));
		Assert.Equal("200", TextOf("Coins"));
		Assert.Equal(1, PlayerPrefs.GetInt("Spinner"));
		Assert.True(Open("Spinner1Selected") && Open("Spinner0ToSelect") && !Open("Spinner0Selected") && !Open("Spinner1Buy"));

		// Selecting the owned Spinner1 again charges nothing.
		Do("click Spinner0", "click Spinner1");
		Assert.Equal(1, PlayerPrefs.GetInt("Spinner"));
		Assert.Equal(200, PlayerPrefs.GetInt("Coins"));
		Assert.True(Open("Spinner1Selected") && Open("Spinner0ToSelect") && !Open("Spinner0Selected"));
	}

	[Fact]
	public void TooFewCoinsOrTooLowALevelBuysNothing()
	{
		PlayerPrefs.SetInt("Coins", 390);
		// Neither the Epic Spinner3 with 390 coins nor Spinner1 with 50 coins, under its price of
		// 100, is bought.
		Do("load MainMenu", "frames 1", "click Spinners", "click Epic", "frames 1", "click Spinner3", "click Common", "frames 1");
		Assert.Equal(0, PlayerPrefs.GetInt("Spinner"));
		Assert.Equal(390, PlayerPrefs.GetInt("Coins"));
		Assert.True(Open("Spinner3Buy"));

		PlayerPrefs.SetInt("Coins", 50);
		Do("load MainMenu", "frames 1", "click Spinners", "frames 1", "click Spinner1");
		Assert.Equal(0, PlayerPrefs.GetInt("Spinner"));
		Assert.Equal(50, PlayerPrefs.GetInt("Coins"));
		Assert.True(Open("Spinner1Buy") && Open("Spinner0Selected"));
	}

	[Fact]
	public void BackgroundsAreBoughtOnceSelectedInTurnAndSaved()
	{
		PlayerPrefs.SetInt("Coins", 500);
		Do("load MainMenu", "frames 1", "click Backgrounds", "frames 1", "click Background1");
		// Background1 costs 150, taking the coins from 500 to 350. Later selections are free.
		Assert.Equal(350, PlayerPrefs.GetInt("Coins"));
		Assert.Equal(1, PlayerPrefs.GetInt("Background"));
		Assert.True(Open("Background1Selected") && Open("Background0ToSelect"));

		Do("click Background0");
		Assert.Equal(0, PlayerPrefs.GetInt("Background"));
		Assert.True(Open("Background0Selected") && Open("Background1ToSelect") && !Open("Background1Selected"));

		Do("click Background1");
		Assert.Equal(350, PlayerPrefs.GetInt("Coins"));
		Assert.True(Open("Background1Selected") && Open("Background0ToSelect") && !Open("Background0Selected"));

		Do("click SelectBackground 2");
		Assert.Equal(2, PlayerPrefs.GetInt("Background"));
	}

	[Fact]
	public void RateOpensTheStorePage()
	{
		TextWriter console = Console.Out;
		var output = new StringWriter();
		// Console output is captured so the OpenURL line can be read. It is restored in finally
		// even if the commands throw.
		Console.SetOut(output);
		try { Do("load MainMenu", "click Rate"); }
		finally { Console.SetOut(console); }
		Assert.StartsWith("OpenURL https://play.google.com/store/apps/details?id=", output.ToString());
	}

	[Fact]
	public void WatchedAdsGiveCoinsOrRpmAndSkippedOrFailedOnesNothing()
	{
		Do("load MainMenu", "frames 1", "click WatchAd 0", "click MoreCoins", "click WatchAd 1");
		Assert.Equal(100, PlayerPrefs.GetInt("Coins"));
		// The first ad pays 100 coins, and the one opened from MoreCoins saves 100 RPM.
		Assert.Equal(100f, PlayerPrefs.GetFloat("RPM"));

		foreach (ShowResult result in new[] { ShowResult.Skipped, ShowResult.Failed })
		{
			Advertisement.nextResult = result;
			Do("click WatchAd 0");
		}
		Assert.Equal(100, PlayerPrefs.GetInt("Coins"));
	}

	[Fact]
	public void MoreCoinsShowsAfter70SecondsAndQuittingResetsTimerAndRpm()
	{
		// The check fails at 4190 frames and passes at 4210, which brackets 4200 frames, 70
		// seconds if each frame is a sixtieth of a second.
		Do("load MainMenu", "frames 4190");
		Assert.False(Open("MoreCoinsButton"));
		Do("frames 20");
		Assert.True(Open("MoreCoinsButton"));

		PlayerPrefs.SetFloat("RPM", 100);
		// Quitting writes 0 for both RPM and loadAdTime, which are read straight from the values
		// table.
		Do("quit");
		Assert.Equal(0f, PlayerPrefs.values["RPM"]);
		Assert.Equal(0f, PlayerPrefs.values["loadAdTime"]);
	}
}
