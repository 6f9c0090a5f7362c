/*
 * Plays the game scene through the shared Play base: a test starts a round or loses one, feeds
 * taps, waits and button presses to Run, and checks what came out. Run returns a text dump of the
 * shown objects and the board, one character per cell. Output gathers the console lines the stubs
 * print for sounds, vibration, ads, the offer wall and links. Pref reads the stored integer prefs,
 * which live in a file, so tests set them up front to choose a starting balance, count or score.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// The game scene's jobs, played through the scenes that the example builds.
/// </summary>
public class GameTests : Play
{
	[Fact]
	public void OfferWallCreditAddsCoinsAndPauseReachesTheSdk()
	{
		StartRound();
		// The balance starts at the first start's 10 coins, so a credit of 5 gives 15 in the pref
		// and on the coin label.
		SupersonicEvents.onOfferwallAdCreditedEvent(new Dictionary<string, object> { { "credits", 5 }, { "totalCredits", 5 } });
		Assert.Equal(15, Pref("coins_count"));
		Assert.Contains("coinsCount: 15\n", Player.Screen());

		Run("pause", "resume");
		Assert.Contains("[offerwall] pause\n[offerwall] resume\n", Output.ToString());

		// A wall opened from the no-ads button leaves the running countdown and the ended round alone.
		Lose();
		Run("wait 1", "press OnClickNoAds");
		// The (.*\n)? part allows one other dump line between the rewind panel and its countdown.
		Assert.Matches("rewindContainer: shown\n(.*\n)?countdown: 1\n", Run("wait 1"));
		Run("wait 1", "press OnClickNoAds", "wait 5");
		Assert.DoesNotContain("rewindContainer", Player.Screen());
		Assert.Single(Regex.Matches(Output.ToString(), @"\[ad\]"));
	}

	[Fact]
	public void FirstTapOpensTheCellAfterTheDonutFrames()
	{
		StartRound();
		Assert.Null(Player.Tap(3, 3));
		// At 0.15 s the cell shows the opening frame 'o'; a second later it shows its
		// MineBlockCount digit, or '.' for 0.
		Player.Pass(0.15f);
		Assert.Equal('o', Cell(3, 3));

		Player.Pass(1f);
		int count = Map.MineBlockCount[3][3];
		Assert.Equal(count == 0 ? '.' : (char)('0' + count), Cell(3, 3));
		Assert.Contains("[sound] bite", Output.ToString());
		Assert.Equal(Map.MapOpen.Sum(row => row.Count(state => state == MAP_OPEN.OPEN)), Pref("cubes_marked_count"));
	}

	[Fact]
	public void FaceShowsWhileTheFingerIsDown()
	{
		StartRound();
		Host.SetMouse(new Vector3(5f, 5f, 0f), true);
		Player.Pass(0.1f);
		Assert.Contains("smileSprite: game_face_2", Player.Screen());
		Host.SetMouse(new Vector3(5f, 5f, 0f), false);
		Player.Pass(0.1f);
		Assert.Contains("smileSprite: game_face_1", Player.Screen());
	}

	[Fact]
	public void FlagModeCyclesFlagQuestionAndClosed()
	{
		StartRound();
		string screen = Run("press SetFlagInput");
		Assert.Contains("biteTexture: game_mouth_no_selected\nflagTexture: game_flag_selected", screen);
		// Easy starts at 8 mines: a flag drops the counter to 7, the '?' that follows raises it
		// back to 8, and a third tap closes the cell.
		Assert.Contains("m_mineCount: 7", Run("tap 0 0"));
		Assert.Equal('F', Cell(0, 0));
		Assert.Contains("[sound] flagSound", Output.ToString());
		Assert.Contains("m_mineCount: 8", Run("tap 0 0"));
		Assert.Equal('?', Cell(0, 0));
		Run("tap 0 0");
		Assert.Equal('#', Cell(0, 0));

		Assert.Contains("biteTexture: game_mouth_selected\nflagTexture: game_flag_no_selected", Run("press SetByteInput"));
		// An opened cell ignores flag-mode taps: its character stays and no sound plays, which is
		// why Output is cleared before the tap.
		Run("tap 3 3", "press SetFlagInput");
		char opened = Cell(3, 3);
		Output.GetStringBuilder().Clear();
		Run("tap 3 3");
		Assert.Equal(opened, Cell(3, 3));
		Assert.DoesNotContain("[sound]", Output.ToString());
	}

	[Fact]
	public void TimerCountsWholeSecondsUntilTheRoundEnds()
	{
		StartRound();
		Assert.Contains("m_timeCount: 3\n", Run("wait 3"));
		Lose();
		string time = Find<TextMesh>("m_timeCount").text;
		Run("wait 3");
		Assert.Equal(time, Find<TextMesh>("m_timeCount").text);
	}

	[Fact]
	public void WinShowsThePanelAndEntersTheTime()
	{
		// With 4 stored easy wins this one is the fifth, earning ach_5_easy_wins; the stored best
		// of 900 s is slower, so the new time takes slot 1 and 900 moves to slot 2.
		PlayerPrefs.SetInt("easy_win_count", 4);
		PlayerPrefs.SetInt("highscoreEasy1", 900);
		StartRound();
		Run("tap 3 3");
		while (SafeClosed().Any())
			Player.Tap(SafeClosed().First().x, SafeClosed().First().y);
		string screen = Run("wait 1");

		int time = int.Parse(Find<TextMesh>("m_timeCount").text);
		Assert.Contains("gameOverContainer: shown\ngameOverTitle: you-win\n", screen);
		Assert.Contains("timeCount: " + time + "\ngamesPlayedCount: 1\ngamesWonCount: 1\n", screen);
		Assert.Contains("coinsCountGameOver: 10\n", screen);
		Assert.Equal(1, Pref("win_count"));
		Assert.Equal(1, Pref("ach_5_easy_wins"));
		Assert.Equal(time, Pref("highscoreEasy1"));
		Assert.Equal(900, Pref("highscoreEasy2"));
	}

	[Fact]
	public void LossShowsTheBlastThenTheRewindCountdownThenTheGameOverAd()
	{
		string screen = Lose();
		Assert.Equal('*', Cell(Map.BombIndexX[0], Map.BombIndexY[0]));
		Assert.Contains("smileSprite: game_face_3", screen);
		Assert.Contains("[vibrate]\n[sound] gameOverAudio", Output.ToString());
		Assert.DoesNotContain("rewindContainer", screen);

		// One second after the blast the rewind panel counts from 3; four more seconds close it
		// and bring the game-over panel and the interstitial.
		Assert.Matches("rewindContainer: shown\n(.*\n)?countdown: 3\n", Run("wait 1"));
		screen = Run("wait 4");
		Assert.DoesNotContain("rewindContainer", screen);
		Assert.Contains("gameOverContainer: shown\ngameOverTitle: gameover_title\n", screen);
		Assert.Contains("[ad] interstitial default", Output.ToString());
	}

	[Fact]
	public void NoAdsBoughtInTheGameStopsTheInterstitial()
	{
		PlayerPrefs.SetInt("coins_count", 50);
		StartRound();
		// 50 coins pay exactly for no ads, leaving 0, and the button's collider is switched off.
		Assert.Contains("coinsCount: 0\n", Run("press OnClickNoAds"));
		Assert.Equal(1, Pref("no_ads_settings"));
		Assert.False(Find<BoxCollider>("noAdsContainer").enabled);
		Lose();
		Run("wait 6");
		Assert.DoesNotContain("[ad]", Output.ToString());
	}

	[Fact]
	public void RewindPaysDoublingPricesThenOpensTheOfferWall()
	{
		Lose();
		string mine = Mine;
		Run("wait 1");
		string screen = Run("press OnClickRewind");
		// 10 coins minus the first price of 1 leaves 9 and doubles the price to 2; the second
		// rewind pays 2, leaving 7, and the price becomes 4.
		Assert.Equal(9, Pref("coins_count"));
		Assert.Equal(2, Pref("coins_count_rewind"));
		Assert.Equal('#', Cell(Map.BombIndexX[0], Map.BombIndexY[0]));
		Assert.DoesNotContain("rewindContainer", screen);
		Assert.Contains("smileSprite: game_face_1", screen);
		Assert.Equal(GamePlayState.GAME_STATE.PLAY, GamePlayMgr.Instance.PlayState);

		Run("tap " + mine, "wait 1", "press OnClickRewind");
		Assert.Equal(7, Pref("coins_count"));
		Assert.Equal(4, Pref("coins_count_rewind"));

		// With 3 coins against a price of 4, the press opens the offer wall, takes nothing, and
		// the countdown runs on to the game-over panel.
		PlayerPrefs.SetInt("coins_count", 3);
		Run("tap " + mine, "wait 2");
		Output.GetStringBuilder().Clear();
		screen = Run("press OnClickRewind");
		Assert.Contains("[offerwall] opened", Output.ToString());
		Assert.Matches("rewindContainer: shown\n(.*\n)?countdown: 3\n", screen);
		Assert.Equal(3, Pref("coins_count"));
		Assert.Contains("gameOverTitle: gameover_title", Run("wait 5"));

		// Without an offer wall the countdown goes on to the end.
		PlayerPrefs.SetInt("coins_count", 0);
		Supersonic.Agent.OfferwallAvailable = false;
		Run("press OnClickReplay");
		Lose();
		Run("wait 1", "press OnClickRewind");
		Assert.Contains("gameOverTitle: gameover_title", Run("wait 3"));
	}

	[Fact]
	public void HomeAndReplayAddTheRoundsTimeToTimePlayed()
	{
		// 58 + 3 seconds gives 61, past one minute, so ach_1m_played is set; the replay counts as
		// the second play.
		PlayerPrefs.SetInt("time_played", 58);
		StartRound();
		Run("wait 3");
		Assert.StartsWith("Game\n", Run("press OnClickReplay"));
		Assert.Equal(61, Pref("time_played"));
		Assert.Equal(1, Pref("ach_1m_played"));
		Assert.Equal(2, Pref("play_count"));
		Assert.StartsWith("Menu\n", Run("press OnClickHome"));
	}

	[Fact]
	public void BackButtonAsksBeforeLeavingForTheMenu()
	{
		StartRound();
		// The exit dialog reads its answers from standard input: first no, which stays in the
		// game, then YES, which goes to the menu.
		Console.SetIn(new StringReader("no\nYES\n"));
		Assert.StartsWith("Game\n", Run("back"));
		Assert.Contains("[dialog] Are you sure you want to exit to Main Menu? (Yes/No)", Output.ToString());
		Assert.StartsWith("Menu\n", Run("back"));
	}

	[Fact]
	public void ZoomedDragMovesTheViewAndTapsStillHitTheirCell()
	{
		StartRound();
		// -100/144 matches 100 pixels at 2 × 5 / 1.5 / 960 world units each, the stub camera's
		// default size over the zoom and the screen height; dragging right moves the view left,
		// and a drag places no mines.
		Run("press SetZoomIn", "drag 100 0");
		Assert.Equal(1.5f, Camera.main.GetComponent<tk2dCamera>().ZoomFactor);
		Assert.Equal(-100f / 144f, Camera.main.transform.position.x, 3);
		Assert.False(Map.IsCreateMine);

		Run("tap 3 3");
		Assert.Equal(MAP_OPEN.OPEN, Map.MapOpen[3][3]);
		Run("press SetZoomOut");
		Assert.Equal(new Vector3(0f, 0f, -10f), Camera.main.transform.position);
		var cell = SafeClosed().Last();
		Run("tap " + cell.x + " " + cell.y);
		Assert.Equal(MAP_OPEN.OPEN, Map.MapOpen[cell.y][cell.x]);
	}

	[Fact]
	public void TileLockIgnoresTapsUntilLifted()
	{
		StartRound();
		Run("press SetCantTapTiles", "tap 3 3");
		Assert.Equal('#', Cell(3, 3));
		Run("press SetCanTapTiles", "tap 3 3");
		Assert.NotEqual('#', Cell(3, 3));
	}

	[Fact]
	public void PlayStartOnTheEndedBoardStartsANewRound()
	{
		Lose();
		Run("wait 6");
		Host.Send("PlayStart");
		Player.Pass(0.5f);
		string screen = Player.Screen();
		// The new round has 7 closed rows of 7, 8 mines and zero time, counts as the second play,
		// and places no mines before its first tap.
		Assert.EndsWith(string.Concat(Enumerable.Repeat("#######\n", 7)), screen);
		Assert.Contains("m_mineCount: 8\nm_timeCount: 0\n", screen);
		Assert.DoesNotContain("gameOverContainer", screen);
		Assert.Equal(2, Pref("play_count"));
		Assert.False(Map.IsCreateMine);
		Run("tap 3 3");
		Assert.NotEqual('#', Cell(3, 3));
	}

	[Fact]
	public void TweetLogsInThenPostsTheStatusWithTheStoreLink()
	{
		StartRound();
		Run("press OnClickTweet", "press OnClickTweet");
		string output = Output.ToString();
		Assert.Contains("[TWITTER] login", output);
		Assert.Matches(@"\[TWITTER\] status .*" + System.Text.RegularExpressions.Regex.Escape(MenuManager.ANDROID_STORE_URL), output);
	}
}
