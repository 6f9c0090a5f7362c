/*
 * Runs one round of a mine-finding game on a grid. It builds the map and its block view for a
 * chosen difficulty, turns reveals and flag changes into view updates, and counts opened cells to
 * detect a win. On a loss it runs a timed rewind offer before the game-over panel: GameFail starts
 * Countdown, Rewind can cancel it, and reaching zero calls PlayEnd. MineMapData holds the map,
 * MapObjectViewer draws it, and GamePlayState keeps the state, timer and flag count. PlayerPrefs
 * keeps coins, rewind price, play and win counts and the no-ads perk across sessions, and InitMap
 * must run before PlayStart can change the game state.
 */
using UnityEngine;
using System.Collections;

public class GamePlayMgr : MonoBehaviour
{
    public enum GAME_DEGREE : int
    {
        BEGINNER = 0,
        COMPETENT,
        PROFESSIONAL,

        COUNT
    }

    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so Instance is null before this object wakes and
    /// after it is destroyed.
    /// </summary>
    static GamePlayMgr instance = null;
    public static GamePlayMgr Instance
    {
        get { return instance; }
    }

    [SerializeField]
    MapObjectViewer m_objectViewer;
    [SerializeField]
    GamePlayState m_gamePlayState;

    public GameObject gameOverContainer;
    public GameObject rewindContainer;
    public GameObject noAdsContainer;
    public tk2dSprite gameOverTitle;
    public HighScoreManager highScoreManager;
    public tk2dSprite smileSprite;
    public tk2dSlicedSprite noAdsGraphic;
    public TextMesh coinsCount;
    public TextMesh coinsCountGameOver;
    public TextMesh coinsCountToRewind;
    public TextMesh coinsCountNoAds;
    public TextMesh timeCount;
    public TextMesh gamesPlayedCount;
    public TextMesh gamesWonCount;
    public TextMesh countdown;
    public Texture[] donuts;
    public AudioSource gameOverAudio;

    /// <summary>
    /// Set by InitMap; until then PlayStart updates the counter texts but leaves the game state
    /// alone.
    /// </summary>
    bool m_isCreateMap;
    /// <summary>
    /// True from GameSuccess until the next PlayStart or PlayRestart; PlayEnd uses it to pick the
    /// title and skip the ad, and Rewind spends nothing while it is set.
    /// </summary>
    bool wonGame;
    /// <summary>
    /// Cells revealed through OpenNormal; added to the mine count, it must reach the map's cell
    /// total for a win.
    /// </summary>
    int m_blockOpenCount;
    int bombsCount;
    /// <summary>
    /// Cell of the last bomb hit, kept so Rewind can close that same cell; stored as floats and
    /// cast back to int.
    /// </summary>
    Vector2 m_lastOpenedIndex;
    /// <summary>
    /// Lets a round record one win; cleared after GameSuccess records it and set again only when
    /// PlayStart resets a finished map.
    /// </summary>
    bool canSubmitHighScore = true;

    string gameURL = string.Empty;


    #region Unity_Event
    void Start()
    {
        // Link used by the share and tweet actions.
        gameURL = MenuManager.ANDROID_STORE_URL;
    }

    void Awake()
    {
        instance = this;

        m_isCreateMap = false;

        // The map singleton lives as long as this manager: enabled here and disabled in OnDestroy.
        MineMapData.EnableSingleTon();

        // The NO ADs perk
        if (PlayerPrefs.GetInt("no_ads_settings", 0) == 1)
        {
            // The implicit Vector4-to-Color conversion gives dark grey; greying the button and
            // turning off its collider shows the perk as owned and stops further taps.
            Color activeColor = new Vector4(0.3f, 0.3f, 0.3f, 1f);
            noAdsGraphic.color = activeColor;
            coinsCountNoAds.color = activeColor;
            noAdsContainer.GetComponent<BoxCollider>().enabled = false;
        }
    }

    void OnDestroy()
    {
        MineMapData.DisableSingleTon();

        instance = null;
    }

    void OnEnable()
    {
        // Paired with the removal in OnDisable, so the handler runs only while this object is
        // enabled and is not left subscribed after it goes away.
        SupersonicEvents.onOfferwallClosedEvent += HandleonOfferwallClosedEvent;
    }

    void OnDisable()
    {
        SupersonicEvents.onOfferwallClosedEvent -= HandleonOfferwallClosedEvent;
    }
    #endregion

    /// <summary>
    /// Closing the offer wall that Rewind opened restarts the rewind prompt with a 3 count, one
    /// shorter than the 4 used after a loss; a wall opened elsewhere restarts nothing.
    /// </summary>
    void HandleonOfferwallClosedEvent ()
    {
        // The IsInvoking test keeps two repeating ticks from stacking, which would count down
        // twice as fast.
        if (!rewindContainer.activeSelf || IsInvoking("Countdown"))
            return;

        countdown.text = "3";

        Invoke("ShowRewind", 2);
        // Starting from 3, ticks at two, three and four seconds reach 0, so PlayEnd follows four
        // seconds after the wall closes.
        InvokeRepeating("Countdown", 2f, 1f);
    }

	#region Public_Field
    public GamePlayState.GAME_STATE PlayState { get { return m_gamePlayState.State; } }
    #endregion

    #region Public_Methods
    /// <summary>
    /// StopState also zeroes the timer and its on-screen seconds.
    /// </summary>
    public void PlayStop()
    {
        RefreshCoins();
        m_gamePlayState.StopState();
    }

    public void PlayStart()
    {
        // Each start counts as a game played and resets the rewind price to 1 coin, so the
        // doubling in Rewind starts over each game.
        int playCount = PlayerPrefs.GetInt("play_count");
        playCount++;

        PlayerPrefs.SetInt("play_count", playCount);
        PlayerPrefs.SetInt("coins_count_rewind", 1);
        
        highScoreManager.SetAch_Welcome();

        gameOverContainer.SetActive(false);
        
        wonGame = false;
        RefreshCoins();

        if (m_isCreateMap)
        {
            // A finished round is reset in place: every block back to closed, the map reset, the
            // flag counter back to the mine count, and StopState zeroes the timer before play
            // resumes.
            if (m_gamePlayState.State == GamePlayState.GAME_STATE.END)
            {
                m_objectViewer.ResetState();

                MineMapData.Instance.MapReset();
                m_gamePlayState.InitFlagCount(MineMapData.Instance.MineCount);

                m_gamePlayState.StopState();
                m_gamePlayState.PlayState();

                canSubmitHighScore = true;
            }

            // Also reached when the round was not finished; then only the state switches to PLAY
            // and the timer continues from where it stood.
            m_gamePlayState.PlayState();

            m_blockOpenCount = 0;
        }
    }

    /// <summary>
    /// Resumes play after a rewind without touching the timer, the map or the reveal count, so the
    /// board and elapsed time carry on.
    /// </summary>
    public void PlayRestart()
    {
        gameOverContainer.SetActive(false);

        wonGame = false;
        RefreshCoins();

        m_gamePlayState.PlayState();
    }

    public void PlayEnd()
    {
        // An interstitial shows only for a loss while the no-ads perk is not owned; a win never
        // shows one.
        if(wonGame == false)
        {
            // Play If NO ADS is turned off
            if(PlayerPrefs.GetInt("no_ads_settings", 0) == 0)
            {
                Debug.Log("Show interstitial");
                HZInterstitialAd.show("default");
            }
            gameOverTitle.SetSprite("gameover_title");
        }else
        {
            gameOverTitle.SetSprite("you-win");
        }

        // Hides any rewind prompt still up, since PlayEnd is also reached when the countdown runs
        // out.
        rewindContainer.SetActive(false);
        gameOverContainer.SetActive(true);

        RefreshCoins();

        // Leaves the state at END, which PlayStart checks to decide whether to reset the board.
        m_gamePlayState.EndState();
    }

    // input new map
    public void InitMap(int degree)
    {
        // DestroyObject sizes its loops from the map still held by MineMapData, so the old blocks
        // go before Release drops that map.
        m_objectViewer.DestroyObject();
        MineMapData.Instance.Release();

        // Per degree: 7 by 7 with 8 mines, 10 by 10 with 15, 14 by 14 with 30, and the flag
        // counter starts at the mine count. The map is made before the viewer because
        // CreateViewerObject reads its sizes; any other degree creates neither.
        switch(degree)
        {
        case (int)GAME_DEGREE.BEGINNER:
            MineMapData.Instance.CreateMap(7, 7, 8);
            m_objectViewer.CreateViewerObject();
            m_gamePlayState.InitFlagCount(8);
            break;
        case (int)GAME_DEGREE.COMPETENT:
            MineMapData.Instance.CreateMap(10, 10, 15);
            m_objectViewer.CreateViewerObject();
            m_gamePlayState.InitFlagCount(15);
            break;

        case (int)GAME_DEGREE.PROFESSIONAL:
            MineMapData.Instance.CreateMap(14, 14, 30);
            m_objectViewer.CreateViewerObject();
            m_gamePlayState.InitFlagCount(30);
            break;
        }

        m_isCreateMap = true;
        // A new map starts in STOP with the timer at zero; PlayStart moves it to PLAY.
        m_gamePlayState.StopState();
    }

    // input mine idx
    public void InitMine(int exclusionX, int exclusionY)
    {
        // The exclusion cell is given before MineSet places the mines.
        MineMapData.Instance.SetExclusionIdx(exclusionX, exclusionY);
        MineMapData.Instance.MineSet();
    }

    public void OpenNormal(int x,int y)
    {     
        // Adding the number of cubes marked to high score manager!
        highScoreManager.IncrementCubesMarkedCount();
        
        // The map is indexed row first; the neighbour count picks the look, 0 an empty cell and 1
        // to 8 the MAT_STATE of the same number. Other values leave the block's look unchanged.
        switch (MineMapData.Instance.MineBlockCount[y][x])
        {
        case 0:	
            m_objectViewer.UpdateBlockState(x, y, MapObjectViewer.MAT_STATE.EMPTY);
            break;

        case 1:
            m_objectViewer.UpdateBlockState(x, y, MapObjectViewer.MAT_STATE.ONE);
            break;

        case 2:
            m_objectViewer.UpdateBlockState(x, y, MapObjectViewer.MAT_STATE.TWO);
            break;

        case 3:
            m_objectViewer.UpdateBlockState(x, y, MapObjectViewer.MAT_STATE.THREE);
            break;

        case 4:
            m_objectViewer.UpdateBlockState(x, y, MapObjectViewer.MAT_STATE.FOUR);
            break;

        case 5:
            m_objectViewer.UpdateBlockState(x, y, MapObjectViewer.MAT_STATE.FIVE);
            break;

        case 6:
            m_objectViewer.UpdateBlockState(x, y, MapObjectViewer.MAT_STATE.SIX);
            break;
        case 7:
            m_objectViewer.UpdateBlockState(x, y, MapObjectViewer.MAT_STATE.SEVEN);
            break;
        case 8:
            m_objectViewer.UpdateBlockState(x, y, MapObjectViewer.MAT_STATE.EIGHT);
            break;
        }
        // Each call adds one and then tests for a win.
        m_blockOpenCount++;
        SuccessFinishCheck();
    }

    public IEnumerator CycleTextures(int x, int y)
    {
        // x and y = the position of the donut
        // Change the donut's texture animation!
        MapObjectViewer.MAT_STATE donutCount = MapObjectViewer.MAT_STATE.DONUT2;
        // Loops once per entry in donuts, whose textures are not read here; each pass waits 0.1 s
        // before setting a frame, so 8 entries last 0.8 s.
        for(var i = 0; i < donuts.Length; i++)
        {
            yield return new WaitForSeconds(0.1f);
            // Assign a texture to the donut at x and y
            m_objectViewer.UpdateBlockState(x, y, donutCount);
            
            // Frames run DONUT2 to DONUT7 and wrap, so 8 entries show 2, 3, 4, 5, 6, 7, 2, 3.
            switch (donutCount)
            {
                case MapObjectViewer.MAT_STATE.DONUT2:
                    donutCount = MapObjectViewer.MAT_STATE.DONUT3;
                    break;
                case MapObjectViewer.MAT_STATE.DONUT3:
                    donutCount = MapObjectViewer.MAT_STATE.DONUT4;
                    break;
                case MapObjectViewer.MAT_STATE.DONUT4:
                    donutCount = MapObjectViewer.MAT_STATE.DONUT5;
                    break;
                case MapObjectViewer.MAT_STATE.DONUT5:
                    donutCount = MapObjectViewer.MAT_STATE.DONUT6;
                    break;
                case MapObjectViewer.MAT_STATE.DONUT6:
                    donutCount = MapObjectViewer.MAT_STATE.DONUT7;
                    break;
                case MapObjectViewer.MAT_STATE.DONUT7:
                    donutCount = MapObjectViewer.MAT_STATE.DONUT2;
                    break;
                default:
                    donutCount = MapObjectViewer.MAT_STATE.DONUT2;
                    break;
            }
        }
        // After the last frame the cell takes its real look and counts as opened, which can end
        // the round as a win.
        OpenNormal(x, y);
    }

    public void OpenBomb(int _x, int _y)
    {
        // Kept for Rewind, which turns this cell back to closed.
        m_lastOpenedIndex = new Vector2(_x, _y);
        int[] xs = MineMapData.Instance.BombIndexX;
        int[] ys = MineMapData.Instance.BombIndexY;

        int x = 0;
        int y = 0;
        for (int i = 0; i < MineMapData.Instance.MineCount; ++i)
        {
            x = xs[i];
            y = ys[i];

            if (MineMapData.Instance.MapOpen[y][x] != MAP_OPEN.CLOSE)
            {
                if(MineMapData.Instance.MapOpen[y][x] == MAP_OPEN.UNDEFINED)
                {
                    continue;
                }
            }
        }
        // The hit cell shows the explosion, then GameFail stops play and starts the rewind
        // countdown.
        m_objectViewer.UpdateBlockState(_x, _y, MapObjectViewer.MAT_STATE.BOOM);
        // Rewind or Replay
        GameFail();
    }

    /// <summary>
    /// Cancels the pending countdown first so PlayEnd cannot fire after a paid rewind; the offer
    /// wall's close, or its absence, starts it again.
    /// </summary>
    public void Rewind()
    {
        CancelInvoke();
        
        // Rewind, removing the coins and regenerate a new number
        int coinsCount = PlayerPrefs.GetInt("coins_count");
        // The price defaults to 1 when nothing is stored.
        int rewindCoinCost = PlayerPrefs.GetInt("coins_count_rewind", 1);

        if (coinsCount >= rewindCoinCost && !wonGame)
        {
            rewindContainer.SetActive(false);
            
            // Removing the Coin, removing the bomb image, unlock the cube, allow play to continue
            coinsCount -= rewindCoinCost;
            PlayerPrefs.SetInt("coins_count", coinsCount);
        
            int regenerateCoinsCost = PlayerPrefs.GetInt("coins_count_rewind", 1);
            // The next rewind in this game costs double: paying 1 sets it to 2, then 4, then 8.
            regenerateCoinsCost = regenerateCoinsCost * 2;
            PlayerPrefs.SetInt("coins_count_rewind", regenerateCoinsCost);

            RefreshCoins();
            
            // Removes the BOMB!
            m_objectViewer.UpdateBlockState((int)m_lastOpenedIndex.x, (int)m_lastOpenedIndex.y, MapObjectViewer.MAT_STATE.CLOSE);
            
			//Allow the user to play again
			MineMapData.Instance.RewindClick((int) m_lastOpenedIndex.x, (int) m_lastOpenedIndex.y);
                
            // Play resumes with the timer carrying on, and the face goes back to normal.
            GameContinues();
        }
        else if(coinsCount < rewindCoinCost)
        {
            // Ads for Rewind; with no offer wall to close, the countdown goes on from where it stood
            ShowOfferwall();
            if (!Supersonic.Agent.isOfferwallAvailable())
                InvokeRepeating("Countdown", 1f, 1f);
        }
    }

    public void CheckFlag(int x, int y)
    {
        // Redraws the cell from its mark in the map: CHECK shows the mark and takes one from the
        // flag counter, UNDEFINED gives one back, CLOSE only redraws.
        switch (MineMapData.Instance.MapOpen[y][x])
        {
		case MAP_OPEN.CLOSE:
            m_objectViewer.UpdateBlockState(x, y, MapObjectViewer.MAT_STATE.CLOSE);
            break;
		case MAP_OPEN.CHECK:
            m_objectViewer.UpdateBlockState(x, y, MapObjectViewer.MAT_STATE.CHECK);
            m_gamePlayState.SubFlagCount();
            SuccessFinishCheck();
            break;
		case MAP_OPEN.UNDEFINED:
            m_objectViewer.UpdateBlockState(x, y, MapObjectViewer.MAT_STATE.UNDEFINED);
            m_gamePlayState.AddFlagCount();
            break;
        }
    }

    public void SuccessFinishCheck()
    {
        // Equality test: a win needs exactly every non-mine cell opened. If MapMaxLength is 49 on
        // a 7 by 7 map with 8 mines, the 41st reveal wins.
        if(MineMapData.Instance.MapMaxLength == m_blockOpenCount + MineMapData.Instance.MineCount)
        {
            GameSuccess();
        }
    }

    public void SetIsTouching()
    {
        smileSprite.SetSprite("game_face_2");
    }

    public void SetStoppedTouching()
    {
        smileSprite.SetSprite("game_face_1");
    }
    #endregion

    #region Game_Private_Methods
    public void GameContinues()
    {
        PlayRestart();
        smileSprite.SetSprite("game_face_1");
    }

    public void GameSuccess()
    {
        PlayDynamics(false);
        
        // Set before PlayEnd so it shows the win title and skips the ad.
        wonGame = true;
        PlayEnd();  

        // Happy Face
        smileSprite.SetSprite("game_face_1");

        // Adding to High Scores
        if(canSubmitHighScore)
        {
            // Create the High Score Function
            int gameTime = UIGameState.Instance.GetTimeCount();    

            // Increment for the Win Count
            int winCount = PlayerPrefs.GetInt("win_count");
            winCount++;
            PlayerPrefs.SetInt("win_count", winCount);

            // The record follows the difficulty saved in preferences, not the degree given to
            // InitMap; a value outside the three adds only to the total win count.
            int diff = PlayerPrefs.GetInt("difficulty");
            switch(diff)
            {
                case (int)GAME_DEGREE.BEGINNER:
                // Easy Mode Win
                    highScoreManager.IncrementEasyWinCount();
                    highScoreManager.SetNewEasyHighscore(gameTime);
                    break;
                case (int)GAME_DEGREE.COMPETENT:
                // Normal Win
                    highScoreManager.IncrementNormalWinCount();
                    highScoreManager.SetNewNormalHighscore(gameTime);
                    break;
                case (int)GAME_DEGREE.PROFESSIONAL:
                // Hard Win
                    highScoreManager.IncrementHardWinCount();
                    highScoreManager.SetNewHardHighscore(gameTime);
                    break;
            }
            canSubmitHighScore = false;
            // The panel was filled by PlayEnd before this win was counted.
            RefreshCoins();
        }
    }
    
    public void GameFail()
    {
        // Stops play and the timer at once, while the game-over panel waits for the countdown.
        m_gamePlayState.EndState();
        
        // Sad Face
        smileSprite.SetSprite("game_face_3");

        PlayDynamics(true);
        wonGame = false;
        
        // Ticks at two, three, four and five seconds take 4 to 0, so the prompt shows at two
        // seconds and PlayEnd follows at five unless Rewind cancels it.
        countdown.text = "4";
        
        Invoke("ShowRewind", 2);
        InvokeRepeating("Countdown", 2f, 1f);
    }

    void ShowRewind()
    {
        rewindContainer.SetActive(true);
    }

    void Countdown()
    {
        // The shown text is the counter itself, so each tick starts from whatever was last
        // written.
        int c = int.Parse(countdown.text);
        c--;
        countdown.text = "" + c;

        // Remove the countdown and show ads
        if(c == 0)
        {
            // Cancels every pending Invoke on this object, including a ShowRewind not yet run,
            // before the round ends.
            CancelInvoke();
            PlayEnd();
        }
    }
    
    /// <summary>
    /// Vibrates on win and loss if enabled; the game-over sound plays only on loss, and both
    /// default to on, as the menu's switches show.
    /// </summary>
    private void PlayDynamics(bool isGameOver)
    {
        if (PlayerPrefs.GetInt(MenuManager.SETTINGS_VIBRATION, 1) == 1)
        {
        // gulp.. vibrate!        
            Handheld.Vibrate();
        }
        if (isGameOver == true && PlayerPrefs.GetInt(MenuManager.SETTINGS_SOUND_FX, 1) == 1)
        {
            gameOverAudio.Play();
        }
    }
    #endregion

    #region Callbacks
    /// <summary>
    /// Rewrites every counter from saved values; the rewind price defaults to 1 when none is
    /// stored.
    /// </summary>
    public void RefreshCoins()
    {
        // cost of the Rewind
        coinsCountToRewind.text = "" + PlayerPrefs.GetInt("coins_count_rewind", 1);
        
        // General Coin Counts!
        coinsCount.text = "" + PlayerPrefs.GetInt("coins_count");
        coinsCountGameOver.text = "" + PlayerPrefs.GetInt("coins_count");

        // Time Counts!
        timeCount.text = "" + UIGameState.Instance.GetTimeCount();
        
        // Played Count!
        gamesPlayedCount.text = "" + PlayerPrefs.GetInt("play_count");

        // Win Count!
        gamesWonCount.text = "" + PlayerPrefs.GetInt("win_count");
    }

    public void OnClickHome()
    {
        // The shown seconds are added to total time played before scene 0 loads.
        highScoreManager.IncrementTimePlayed(UIGameState.Instance.GetTimeCount());
        Application.LoadLevel(0);
    }
    
    public void OnClickReplay()
    {
        highScoreManager.IncrementTimePlayed(UIGameState.Instance.GetTimeCount());
        Application.LoadLevel(1);
    }
    
    public void OnClickRewind()
    {
        Rewind();
    }
    
    void OnClickShare()
    {
        // Not logged in: log in asking for email and posting rights and post from the login
        // callback; logged in: post at once with no login result.
        if(FB.IsLoggedIn == false)
        {
            FB.Login("email,publish_actions", PostFacebook);
        }else
        {
            PostFacebook(null);
        }
    }
    
    void PostFacebook(FBResult result)
    {
        string description = "New Game on Google Play Store";

        // The login result passed in is not read.
        FB.Feed(
            "", //toId
            gameURL, //link
            description, //linkName
            "Eat all the Doughnuts and watch out for the evil broccoli! Play Now!", //linkCaption
            "",//linkDescription
            "http://i.imgur.com/2MUccbq.png",//picture
            "",//mediaSource
            "",//actionName
            "",//actionLink
            "",//reference
            null, // properties
            PostResult
            );
    }

    void PostResult(FBResult result)
    {
        Debug.Log("Post Result: " + result.Error);
    }
    
    public void OnClickTweet()
    {
        string twitterText = "Check out Minesweeper: Candy Land! " + gameURL;
        
        // Only a logged-in player posts; otherwise this call only starts the login, and a later
        // press sends the status.
        if(Soomla.Profile.SoomlaProfile.IsLoggedIn(Soomla.Profile.Provider.TWITTER))
        {
            Debug.Log("UpdateStatus Twitter?");
                        
            Soomla.Profile.SoomlaProfile.UpdateStatus(Soomla.Profile.Provider.TWITTER, twitterText, null, null, false);
        }else
        {
            Debug.Log("Login Twitter?");
            Soomla.Profile.SoomlaProfile.Login(Soomla.Profile.Provider.TWITTER, string.Empty, null);
        }
    }
    
    /// <summary>
    /// Buys the no-ads perk for 50 coins, once; with too few coins or the perk already owned, it
    /// opens the offer wall instead. After buying, the button greys and its collider turns off as
    /// in Awake.
    /// </summary>
    public void OnClickNoAds()
    {
        // get the cost of the toggle no ads
        int coinsCount = PlayerPrefs.GetInt("coins_count");
        
        // check to see if player has enough coins to purchase action
        if(coinsCount >= 50 && 
           PlayerPrefs.GetInt("no_ads_settings", 0) == 0 )
        {
            // Remove the amount of coins and toggle no-ads perk
            coinsCount -= 50;
            PlayerPrefs.SetInt("coins_count", coinsCount);
            
            PlayerPrefs.SetInt("no_ads_settings", 1);

            // Refresh game state
            RefreshCoins();
            
            Color activeColor = new Vector4(0.3f, 0.3f, 0.3f, 1f);
            
            noAdsGraphic.color = activeColor;
            coinsCountNoAds.color = activeColor;
            noAdsContainer.GetComponent<BoxCollider>().enabled = false;
        }else
        {
            ShowOfferwall();
        }
    }
    
    void ShowOfferwall()
    {
        Debug.Log("showOfferWall");

        // With no wall available nothing is shown; Rewind restarts its own countdown in that case.
        if(Supersonic.Agent.isOfferwallAvailable())
        {
            Supersonic.Agent.showOfferwall();
        }
    }
    #endregion
}
