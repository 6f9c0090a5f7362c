/*
 * Runs the main menu scene. On Start it gives a first-time player starting coins and fills the
 * high score labels, achievement badges and settings switches from PlayerPrefs. It also greys out
 * the no-ads button if that was already bought. The button callbacks open the difficulty list or a
 * popup, store the chosen difficulty and load the game scene, post a share, or open outside pages.
 * The settings toggles write the same PlayerPrefs keys that GamePlayInput and MusicManager read,
 * so a change carries into the other scenes.
 */
using UnityEngine;

public class MenuManager : MonoBehaviour
{
	public GameObject MenuContainer;
	public GameObject DifficultyContainer;

	// global popup
	public GameObject popupContainer;

	// popups
	public GameObject settingsContainer;
	public GameObject highscoreContainer;
	public GameObject achievementsContainer;
	public GameObject howToPlayContainer;
	public GameObject noAdsContainer;

	public tk2dSlicedSprite musicGraphic;
	public tk2dSlicedSprite soundEffectsGraphic;
	public tk2dSlicedSprite vibrationGraphic;
	public tk2dSlicedSprite noAdsGraphic;
	public TextMesh coinsCountNoAds;

	public HighScoreManager highScoreManager;

	public tk2dTextMesh easyLabel1;
	public tk2dTextMesh easyLabel2;
	public tk2dTextMesh easyLabel3;
	public tk2dTextMesh easyLabel4;
	public tk2dTextMesh easyLabel5;

	public tk2dTextMesh mediumLabel1;
	public tk2dTextMesh mediumLabel2;
	public tk2dTextMesh mediumLabel3;
	public tk2dTextMesh mediumLabel4;
	public tk2dTextMesh mediumLabel5;

	public tk2dTextMesh hardLabel1;
	public tk2dTextMesh hardLabel2;
	public tk2dTextMesh hardLabel3;
	public tk2dTextMesh hardLabel4;
	public tk2dTextMesh hardLabel5;

	public tk2dSprite Ach_Welcome;
	public tk2dSprite Ach_5EasyWins;
	public tk2dSprite Ach_10EasyWins;
	public tk2dSprite Ach_20EasyWins;
	public tk2dSprite Ach_50EasyWins;
	public tk2dSprite Ach_100EasyWins;
	public tk2dSprite Ach_5NormalWins;
	public tk2dSprite Ach_10NormalWins;
	public tk2dSprite Ach_20NormalWins;
	public tk2dSprite Ach_50NormalWins;
	public tk2dSprite Ach_100NormalWins; 
	public tk2dSprite Ach_5HardWins;
	public tk2dSprite Ach_10HardWins;
	public tk2dSprite Ach_20HardWins;
	public tk2dSprite Ach_50HardWins;
	public tk2dSprite Ach_100HardWins;
	public tk2dSprite Ach_200CubesMarked;
	public tk2dSprite Ach_500CubesMarked;
	public tk2dSprite Ach_1000CubesMarked;
	public tk2dSprite Ach_2000CubesMarked;
	public tk2dSprite Ach_10000CubesMarked;
	public tk2dSprite Ach_100000CubesMarked;
	public tk2dSprite Ach_1MinPlayed;
	public tk2dSprite Ach_5MinPlayed;
	public tk2dSprite Ach_10MinPlayed;
	public tk2dSprite Ach_15MinPlayed;
	public tk2dSprite Ach_30MinPlayed;
	public tk2dSprite Ach_1HourPlayed;
	public tk2dSprite Ach_5HoursPlayed;

	//paths
	public static string ANDROID_STORE_URL = "https://play.google.com/store/apps/details?id=com.pridador.minesweeper";
	public static string iOS_STORE_URL = "https://itunes.apple.com/us/app/keynote/id000000000";
	private static string MORE_GAMES_URL = "http://tracking.imagineads.mobi/00000000-0000-0000-0000-000000000000";

	//settings strings
	public static string SETTINGS_MUSIC = "settings_music";
	/// <summary>
	/// Keys for the three settings switches; each stores 1 for on and 0 for off, and every read
	/// here passes 1 as the default, so a missing key counts as on.
	/// </summary>
	public static string SETTINGS_SOUND_FX = "settings_sound_fx";
	public static string SETTINGS_VIBRATION = "settings_vibratiom";

	/// <summary>
	/// Link placed in the shared post; Start fills it before any share can be made.
	/// </summary>
	private string gameURL = string.Empty;

	// Use this for initialization
	void Start ()
	{
		gameURL = MenuManager.ANDROID_STORE_URL;

		//Set the game wake lock to always on
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		//check has first game init
		if (PlayerPrefs.GetInt("init_game") == 0) {
				//update init flag
				PlayerPrefs.SetInt ("init_game", 1);
				//start with some coins
				PlayerPrefs.SetInt ("coins_count", 10);
		}

		// By this point a first launch has been marked in init_game, whose missing key reads as 0,
		// and given 10 coins; the stored flag makes later launches skip that grant.
		InitHighscores ();

		InitAchievements ();

		InitSettings ();

		// Reapplies a past no-ads purchase on every menu load: a grey tint on the button and its
		// coin count, and a disabled collider so it can't be pressed again.
		if (PlayerPrefs.GetInt ("no_ads_settings", 0) == 1) {
				noAdsGraphic.color = new Vector4 (0.3f, 0.3f, 0.3f, 1);
				coinsCountNoAds.color = new Vector4 (0.3f, 0.3f, 0.3f, 1);
				noAdsContainer.GetComponent<BoxCollider> ().enabled = false;
		}
	}

	#region UI Button Callbacks

	void OnClickMenu ()
	{
		MenuContainer.SetActive (false);
		DifficultyContainer.SetActive (true);
	}

	/// <summary>
	/// Each difficulty button stores its GAME_DEGREE value as an int in the "difficulty" pref
	/// before loading the Game scene, so the choice survives the scene change.
	/// </summary>
	void OnClickEasy ()
	{
		PlayerPrefs.SetInt ("difficulty", (int)GamePlayMgr.GAME_DEGREE.BEGINNER);
		LoadGame ();
	}

	void OnClickNormal ()
	{
		PlayerPrefs.SetInt ("difficulty", (int)GamePlayMgr.GAME_DEGREE.COMPETENT);
		LoadGame ();
	}

	void OnClickHard ()
	{
		PlayerPrefs.SetInt ("difficulty", (int)GamePlayMgr.GAME_DEGREE.PROFESSIONAL);
		LoadGame ();

	}

	/// <summary>
	/// Popups open in two steps, the shared popupContainer backdrop plus the specific panel;
	/// OnCloseMenus hides both.
	/// </summary>
	void OnClickAchievements ()
	{
		popupContainer.SetActive (true);
		achievementsContainer.SetActive (true);
	}

	void OnClickHighscore ()
	{
		popupContainer.SetActive (true);
		highscoreContainer.SetActive (true);
	}

	void OnClickSettings ()
	{
		popupContainer.SetActive (true);
		settingsContainer.SetActive (true);
	}

	void OnClickRateUs ()
	{
		Application.OpenURL (MenuManager.ANDROID_STORE_URL);
	}

	/// <summary>
	/// When not logged in, PostFacebook runs as the login callback; otherwise it runs at once with
	/// null, which works because it never reads its argument.
	/// </summary>
	void OnClickShare ()
	{
		// we have to have email and publish_actions permissions to share
		if (!FB.IsLoggedIn) {
			FB.Login ("email,publish_actions", PostFacebook);
		} else {
			PostFacebook (null);
		}
	}

	private void PostFacebook (FBResult result)
	{
		// Title shown on the post; the link it points to is gameURL.
		string feedTitle = "New Game on Google Play Store";

		// Empty strings fill the optional Feed parameters; PostResult only logs the outcome.
		FB.Feed (string.Empty, gameURL, 
		         feedTitle, 
		         "Eat all the Doughnuts and watch out for the evil broccoli! Play Now!", 
		         string.Empty, 
		         "http://i.imgur.com/2MUccbq.png", 
		         string.Empty, string.Empty, string.Empty, string.Empty, null, PostResult);
	}

	/// <summary>
	/// Only logs the error text of the result; nothing else reacts to a post succeeding or failing.
	/// </summary>
	private void PostResult (FBResult result)
	{
		Debug.Log ("Post Result: " + result.Error);
	}

	void OnMoreGames ()
	{
		Application.OpenURL (MenuManager.MORE_GAMES_URL);
	}

	void OnHowToPlay ()
	{
		popupContainer.SetActive (true);
		howToPlayContainer.SetActive (true);
	}
	
	/// <summary>
	/// When no offerwall is available this only logs, so the tap has no visible effect.
	/// </summary>
	void ShowOfferWall ()
	{
		Debug.Log ("showOfferWall");
		if (Supersonic.Agent.isOfferwallAvailable ()) {
			Debug.Log ("available");
			Supersonic.Agent.showOfferwall ();
		}
	}

	#endregion

	/// <summary>
	/// Hides the backdrop and all four popup panels together, so it closes whichever one is open;
	/// the difficulty container and the no-ads button are left as they are.
	/// </summary>
	public void OnCloseMenus ()
	{
		popupContainer.SetActive (false);
		settingsContainer.SetActive (false);
		highscoreContainer.SetActive (false);
		achievementsContainer.SetActive (false);
		howToPlayContainer.SetActive (false);

	}

	void LoadGame ()
	{
		Application.LoadLevel ("Game");
	}

	/// <summary>
	/// Fills three rows of five labels, one per saved best time, in rank order; the "Normal" keys
	/// feed the medium labels.
	/// </summary>
	void InitHighscores ()
	{
		easyLabel1.text = string.Empty + GetHighScore ("highscoreEasy1");
		easyLabel2.text = string.Empty + GetHighScore ("highscoreEasy2");
		easyLabel3.text = string.Empty + GetHighScore ("highscoreEasy3");
		easyLabel4.text = string.Empty + GetHighScore ("highscoreEasy4");
		easyLabel5.text = string.Empty + GetHighScore ("highscoreEasy5");

		mediumLabel1.text = string.Empty + GetHighScore ("highscoreNormal1");
		mediumLabel2.text = string.Empty + GetHighScore ("highscoreNormal2");
		mediumLabel3.text = string.Empty + GetHighScore ("highscoreNormal3");
		mediumLabel4.text = string.Empty + GetHighScore ("highscoreNormal4");
		mediumLabel5.text = string.Empty + GetHighScore ("highscoreNormal5");

		hardLabel1.text = string.Empty + GetHighScore ("highscoreHard1");
		hardLabel2.text = string.Empty + GetHighScore ("highscoreHard2");
		hardLabel3.text = string.Empty + GetHighScore ("highscoreHard3");
		hardLabel4.text = string.Empty + GetHighScore ("highscoreHard4");
		hardLabel5.text = string.Empty + GetHighScore ("highscoreHard5");
	}

	/// <summary>
	/// Each achievement getter that returns 1 swaps its sprite to the badge; any other value leaves
	/// the sprite set in the scene, so locked achievements keep their default look.
	/// </summary>
	void InitAchievements ()
	{
		if (highScoreManager.GetAch_Welcome () == 1) {
				Ach_Welcome.SetSprite ("achievement_badge");
		}
		if (highScoreManager.GetAch_5EasyWins () == 1) {
			Ach_5EasyWins.SetSprite ("achievement_badge");
		}
		if (highScoreManager.GetAch_10EasyWins () == 1) {
			Ach_10EasyWins.SetSprite ("achievement_badge");
		}
		if (highScoreManager.GetAch_20EasyWins () == 1) {
			Ach_20EasyWins.SetSprite ("achievement_badge");
		}
		if (highScoreManager.GetAch_50EasyWins () == 1) {
			Ach_50EasyWins.SetSprite ("achievement_badge");
		}
		if (highScoreManager.GetAch_100EasyWins () == 1) {
			Ach_100EasyWins.SetSprite ("achievement_badge");
		}
		if (highScoreManager.GetAch_5NormalWins () == 1) {
			Ach_5NormalWins.SetSprite ("achievement_badge");
		}
		if (highScoreManager.GetAch_10NormalWins () == 1) {
			Ach_10NormalWins.SetSprite ("achievement_badge");
		}
		if (highScoreManager.GetAch_20NormalWins () == 1) {
			Ach_20NormalWins.SetSprite ("achievement_badge");
		}
		if (highScoreManager.GetAch_50NormalWins () == 1) {
			Ach_50NormalWins.SetSprite ("achievement_badge");
		}
		if (highScoreManager.GetAch_100NormalWins () == 1) {
			Ach_100NormalWins.SetSprite ("achievement_badge");
		}
		if (highScoreManager.GetAch_5HardWins () == 1) {
			Ach_5HardWins.SetSprite ("achievement_badge");
		}
		if (highScoreManager.GetAch_10HardWins () == 1) {
			Ach_10HardWins.SetSprite ("achievement_badge");
		}
		if (highScoreManager.GetAch_20HardWins () == 1) {
			Ach_20HardWins.SetSprite ("achievement_badge");
		}
		if (highScoreManager.GetAch_50HardWins () == 1) {
			Ach_50HardWins.SetSprite ("achievement_badge");
		}
		if (highScoreManager.GetAch_100HardWins () == 1) {
			Ach_100HardWins.SetSprite ("achievement_badge");
		}
		if (highScoreManager.GetAch_200CubesMarked () == 1) {
			Ach_200CubesMarked.SetSprite ("achievement_badge");
		}
		if (highScoreManager.GetAch_500CubesMarked () == 1) {
			Ach_500CubesMarked.SetSprite ("achievement_badge");
		}
		if (highScoreManager.GetAch_1000CubesMarked () == 1) {
			Ach_1000CubesMarked.SetSprite ("achievement_badge");
		}
		if (highScoreManager.GetAch_2000CubesMarked () == 1) {
			Ach_2000CubesMarked.SetSprite ("achievement_badge");
		}
		if (highScoreManager.GetAch_10000CubesMarked () == 1) {
			Ach_10000CubesMarked.SetSprite ("achievement_badge");
		}
		if (highScoreManager.GetAch_100000CubesMarked () == 1) {
			Ach_100000CubesMarked.SetSprite ("achievement_badge");
		}
		if (highScoreManager.GetAch_1MinPlayed () == 1) {
			Ach_1MinPlayed.SetSprite ("achievement_badge");
		}
		if (highScoreManager.GetAch_5MinPlayed () == 1) {
			Ach_5MinPlayed.SetSprite ("achievement_badge");
		}
		if (highScoreManager.GetAch_10MinPlayed () == 1) {
			Ach_10MinPlayed.SetSprite ("achievement_badge");
		}
		if (highScoreManager.GetAch_15MinPlayed () == 1) {
			Ach_15MinPlayed.SetSprite ("achievement_badge");
		}
		if (highScoreManager.GetAch_30MinPlayed () == 1) {
			Ach_30MinPlayed.SetSprite ("achievement_badge");
		}
		if (highScoreManager.GetAch_1HourPlayed () == 1) {
			Ach_1HourPlayed.SetSprite ("achievement_badge");
		}
		if (highScoreManager.GetAch_5HoursPlayed () == 1) {
			Ach_5HoursPlayed.SetSprite ("achievement_badge");
		}
	}

	/// <summary>
	/// Brings each switch graphic in line with its stored value, treating a missing key as on.
	/// </summary>
	void InitSettings ()
	{
		if (PlayerPrefs.GetInt (SETTINGS_MUSIC, 1) == 1) {
				musicGraphic.SetSprite ("switch_on");
		} else {
				musicGraphic.SetSprite ("switch_off");
		}

		if (PlayerPrefs.GetInt (SETTINGS_SOUND_FX, 1) == 1) {
				soundEffectsGraphic.SetSprite ("switch_on");
		} else {
				soundEffectsGraphic.SetSprite ("switch_off");
		}

		if (PlayerPrefs.GetInt (SETTINGS_VIBRATION, 1) == 1) {
				vibrationGraphic.SetSprite ("switch_on");
		} else {
				vibrationGraphic.SetSprite ("switch_off");
		}
	}

	#region Settings methods

	/// <summary>
	/// Flips the stored value, the switch sprite and the mute flag of the AudioSource on the object
	/// tagged "Music", which MusicManager creates; that object must exist for the mute step to
	/// work.
	/// </summary>
	public void SwitchMusic ()
	{
		if (PlayerPrefs.GetInt (SETTINGS_MUSIC, 1) == 1) {
				PlayerPrefs.SetInt (SETTINGS_MUSIC, 0);
				musicGraphic.SetSprite ("switch_off");

				var music = GameObject.FindWithTag ("Music");
				music.GetComponent<AudioSource> ().mute = true;
		} else {
				PlayerPrefs.SetInt (SETTINGS_MUSIC, 1);
				musicGraphic.SetSprite ("switch_on");

				var music = GameObject.FindWithTag ("Music");
				music.GetComponent<AudioSource> ().mute = false;
		}
	}

	/// <summary>
	/// Only stores the value and the sprite; PlayBiteSound and PlayFlagSound read the pref on every
	/// play, so the change applies at once.
	/// </summary>
	public void SwitchSoundEffects ()
	{
		if (PlayerPrefs.GetInt (SETTINGS_SOUND_FX, 1) == 1) {
				PlayerPrefs.SetInt (SETTINGS_SOUND_FX, 0);
				soundEffectsGraphic.SetSprite ("switch_off");
		} else {
				PlayerPrefs.SetInt (SETTINGS_SOUND_FX, 1);
				soundEffectsGraphic.SetSprite ("switch_on");
		}
	}

	/// <summary>
	/// Stores the vibration choice under its own key; nothing in this class acts on it beyond the
	/// switch sprite.
	/// </summary>
	public void SwitchVibration ()
	{
		if (PlayerPrefs.GetInt (SETTINGS_VIBRATION, 1) == 1) {
				PlayerPrefs.SetInt (SETTINGS_VIBRATION, 0);
				vibrationGraphic.SetSprite ("switch_off");
		} else {
				PlayerPrefs.SetInt (SETTINGS_VIBRATION, 1);
				vibrationGraphic.SetSprite ("switch_on");
		}
	}

	#endregion

	/// <summary>
	/// Returns a best time as text. A missing key reads as 999999, so unset or out-of-range values,
	/// including negatives, show "-", and a stored 87 shows as "87s".
	/// </summary>
	private string GetHighScore (string key)
	{
		var s = PlayerPrefs.GetInt (key, 999999);

		if (s >= 999999 || s < 0) {
			return "-";
		}
		
		return (string.Empty + s) + "s";
	}

	/// <summary>
	/// Buys ad removal for 50 coins, so for example 65 coins become 15 and no_ads_settings becomes
	/// 1. With fewer than 50 coins, or once already bought, the offerwall is shown instead so more
	/// coins can be earned.
	/// </summary>
	public void OnClickNoAds ()
	{
		int coins = PlayerPrefs.GetInt ("coins_count");

		if (coins >= 50 && PlayerPrefs.GetInt ("no_ads_settings", 0) == 0) {
				coins -= 50;
				PlayerPrefs.SetInt ("coins_count", coins);
				PlayerPrefs.SetInt ("no_ads_settings", 1);
				noAdsGraphic.color = new Vector4 (0.3f, 0.3f, 0.3f, 1);
				// Turning off the collider blocks a second purchase during this visit; Start does
				// the same on later menu loads.
				noAdsContainer.GetComponent<BoxCollider> ().enabled = false;
		} else {
				ShowOfferWall ();
		}
	}
}
