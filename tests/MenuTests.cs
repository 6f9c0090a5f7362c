/*
 * Plays the menu scene through the shared Play base, where each test begins as a first start on
 * the menu. Tests press menu buttons through Run, call HighScoreManager directly, or store prefs
 * and Restart to see what a new start reads back. Results are checked in the returned screen dump,
 * in the console lines the stubs print and in the stored prefs.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// The menu scene's jobs, played through the scenes that the example builds.
/// </summary>
public class MenuTests : Play
{
	[Fact]
	public void FirstStartGivesTenCoinsOnceAndSetsSwitchesFromPrefs()
	{
		// A first start stores 10 coins and shows vibration on; after Restart with 3 coins and
		// vibration 0 stored, neither is reset, so the gift comes only once.
		Assert.Equal(10, Pref("coins_count"));
		Assert.Contains("vibrationGraphic: switch_on", Run("press OnClickSettings"));

		PlayerPrefs.SetInt("coins_count", 3);
		PlayerPrefs.SetInt(MenuManager.SETTINGS_VIBRATION, 0);
		Restart();
		Assert.Equal(3, Pref("coins_count"));
		Assert.Contains("vibrationGraphic: switch_off", Run("press OnClickSettings"));
	}

	[Fact]
	public void SplashFadesOutOnceThenHidesAtOnce()
	{
		// At 1 s the home splash is shown, at 3 s its backdrop carries a fading value from 0.1 to
		// below 1, and at 5 s it is hidden; coming back from a round skips it.
		Assert.Contains("homeContainer: shown\nbackground: background\n", Run("wait 1"));
		Assert.Matches("background: background 0\\.[1-9]", Run("wait 2"));
		Assert.DoesNotContain("homeContainer", Run("wait 2"));

		StartRound();
		Assert.DoesNotContain("homeContainer", Run("press OnClickHome"));
	}

	[Fact]
	public void MusicSwitchMutesTheOneMusicObjectAndKeepsTheChoice()
	{
		Assert.Contains("musicGraphic: switch_off", Run("press SwitchMusic", "press OnClickSettings"));
		Assert.Contains("MusicPrefab: muted\n", Player.Screen());

		Restart();
		// Restart must not add a second object tagged Music, and the muted choice carries over.
		Assert.Single(Host.Objects, o => o.tag == "Music");
		Assert.Contains("MusicPrefab: muted\n", Player.Screen());
		Assert.Contains("musicGraphic: switch_on", Run("press SwitchMusic", "press OnClickSettings"));
		Assert.Contains("MusicPrefab: playing\n", Player.Screen());
		Assert.Equal(1, Pref(MenuManager.SETTINGS_MUSIC));
	}

	[Fact]
	public void SoundAndVibrationSwitchesSilenceTheGame()
	{
		string screen = Run("press SwitchSoundEffects", "press SwitchVibration", "press OnClickSettings");
		Assert.Contains("soundEffectsGraphic: switch_off\nvibrationGraphic: switch_off", screen);

		Lose();
		Assert.Equal('*', Cell(Map.BombIndexX[0], Map.BombIndexY[0]));
		Assert.DoesNotContain("[sound]", Output.ToString());
		Assert.DoesNotContain("[vibrate]", Output.ToString());
	}

	/// <summary>
	/// Each button sets its difficulty index, board size and mine count: easy 7 by 7 with 8, normal
	/// 10 by 10 with 15, hard 14 by 14 with 30.
	/// </summary>
	[Theory]
	[InlineData("OnClickEasy", 0, 7, 8)]
	[InlineData("OnClickNormal", 1, 10, 15)]
	[InlineData("OnClickHard", 2, 14, 30)]
	public void DifficultyButtonStartsItsRound(string button, int difficulty, int size, int mines)
	{
		string menu = Run("press OnClickMenu");
		Assert.Contains("DifficultyContainer: shown", menu);
		Assert.DoesNotContain("MenuContainer", menu);

		string screen = Run("press " + button);
		Assert.StartsWith("Game\n", screen);
		Assert.Equal(difficulty, Pref("difficulty"));
		Assert.EndsWith(string.Concat(Enumerable.Repeat(new string('#', size) + "\n", size)), screen);
		Assert.Contains("m_mineCount: " + mines + "\nm_timeCount: 0\n", screen);
		Assert.Equal(1, Pref("play_count"));
		Assert.Equal(1, Pref("ach_welcome"));
	}

	[Fact]
	public void PopupsOpenOverTheBackdropAndCloseTogether()
	{
		var popups = new Dictionary<string, string> {
			{ "OnClickAchievements", "achievementsContainer" }, { "OnClickHighscore", "highscoreContainer" },
			{ "OnClickSettings", "settingsContainer" }, { "OnHowToPlay", "howToPlayContainer" } };
		foreach (var popup in popups)
		{
			string screen = Run("press " + popup.Key);
			Assert.Contains("popupContainer: shown", screen);
			Assert.Contains(popup.Value + ": shown", screen);
		}
		string closed = Run("press OnCloseMenus");
		Assert.DoesNotContain("popupContainer", closed);
		Assert.All(popups.Values, container => Assert.DoesNotContain(container, closed));
	}

	[Fact]
	public void HighScoreTableKeepsTheFiveLowestTimesWithEmptySlots()
	{
		var scores = Find<HighScoreManager>("HighScoreManager");
		// Times are kept lowest first, so easy 70, 40, 55 list as 40, 55, 70 with the last two
		// slots '-'; of six hard times the slowest, 6, drops out.
		foreach (int time in new[] { 70, 40, 55 })
			scores.SetNewEasyHighscore(time);
		foreach (int time in new[] { 5, 4, 3, 2, 1, 6 })
			scores.SetNewHardHighscore(time);

		Restart();
		string screen = Run("press OnClickHighscore");
		Assert.Contains("easyLabel1: 40s\neasyLabel2: 55s\neasyLabel3: 70s\neasyLabel4: -\neasyLabel5: -\n", screen);
		Assert.Contains("mediumLabel1: -\n", screen);
		Assert.Contains("hardLabel1: 1s\nhardLabel2: 2s\nhardLabel3: 3s\nhardLabel4: 4s\nhardLabel5: 5s\n", screen);
	}

	[Fact]
	public void BadgesShowEveryTierReached()
	{
		var scores = Find<HighScoreManager>("HighScoreManager");
		// Five normal wins reach the 5-win tier but not 10; 3550 + 90 = 3640 seconds passes one
		// hour but not five; 199 + 1 = 200 cubes reaches 200 but not 500; with no round played,
		// Welcome stays locked.
		for (int i = 0; i < 5; ++i)
			scores.IncrementNormalWinCount();
		scores.IncrementTimePlayed(3550);
		scores.IncrementTimePlayed(90);
		PlayerPrefs.SetInt("cubes_marked_count", 199);
		scores.IncrementCubesMarkedCount();

		Restart();
		string screen = Run("press OnClickAchievements");
		foreach (string earned in new[] { "Ach_5NormalWins", "Ach_1MinPlayed", "Ach_30MinPlayed", "Ach_1HourPlayed", "Ach_200CubesMarked" })
			Assert.Contains(earned + ": achievement_badge", screen);
		// A locked badge shows its own name as the sprite instead of achievement_badge.
		foreach (string locked in new[] { "Ach_Welcome", "Ach_10NormalWins", "Ach_5EasyWins", "Ach_5HoursPlayed", "Ach_500CubesMarked" })
			Assert.Contains(locked + ": " + locked + "\n", screen);
	}

	[Fact]
	public void RateUsAndMoreGamesOpenTheirAddresses()
	{
		Run("press OnClickRateUs", "press OnMoreGames");
		string[] opened = Regex.Matches(Output.ToString(), @"\[url\] (\S+)").Select(m => m.Groups[1].Value).ToArray();
		Assert.Equal(2, opened.Length);
		Assert.Equal(MenuManager.ANDROID_STORE_URL, opened[0]);
		Assert.NotEqual(opened[0], opened[1]);
	}

	[Fact]
	public void ShareLogsInOnceThenPostsTheStoreLink()
	{
		Run("press OnClickShare");
		Lose();
		Run("wait 6", "press OnClickShare");
		string output = Output.ToString();
		// Login happens on the first share only, while both shares, from the menu and after a lost
		// round, post the store link.
		Assert.Single(Regex.Matches(output, @"\[facebook\] login"));
		Assert.Equal(2, Regex.Matches(output, @"\[facebook\] post " + Regex.Escape(MenuManager.ANDROID_STORE_URL)).Count);
	}

	[Fact]
	public void NoAdsCostsFiftyCoinsOnceAndStaysDimmed()
	{
		// 10 coins can't cover the 50-coin price, so the press opens the offer wall and takes
		// nothing; with 60 the purchase leaves 10 and dims the button, across a Restart and in the
		// game scene.
		Run("press OnClickNoAds");
		Assert.Contains("[offerwall] opened", Output.ToString());
		Assert.Equal(10, Pref("coins_count"));

		PlayerPrefs.SetInt("coins_count", 60);
		Run("press OnClickNoAds");
		Assert.Equal(10, Pref("coins_count"));
		Assert.Equal(1, Pref("no_ads_settings"));
		Assert.Contains("noAdsGraphic: noAdsGraphic dimmed\n", Player.Screen());
		Assert.False(Find<BoxCollider>("noAdsContainer").enabled);

		Restart();
		Assert.Contains("coinsCountNoAds:  dimmed\n", Player.Screen());
		Assert.False(Find<BoxCollider>("noAdsContainer").enabled);
		StartRound();
		Assert.Contains("noAdsGraphic: noAdsGraphic dimmed\n", Player.Screen());
		Assert.False(Find<BoxCollider>("noAdsContainer").enabled);
	}
}
