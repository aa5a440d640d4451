/*
 * Gathers the game's fixed values as compile-time constants: direction codes, default coin and hit
 * amounts, scene names, ad placement tags, asset bundle server and file names, car and track
 * limits, reward amounts and version identifiers. Every member is const and so implicitly static,
 * which means callers read them through the class name and never need an instance of this
 * component.
 */
using UnityEngine;

// Declarando un bag con todas las constantes y parametros del juego
// Se distingue entre cosas generales para todo el juego y las especificas del gameplay

public class BagConstants : MonoBehaviour
{

	/// <summary>
	/// The three direction codes are the distinct integers 0, 1 and 2, so code comparing against
	/// them must use these names rather than other values.
	/// </summary>
	public const int left = 0;
	public const int right = 1;
	public const int forward = 2;
	public const int defaultCoins = 0;
	/// <summary>
	/// The player and monster hit defaults are separate constants with the same value, so changing
	/// one leaves the other as it is.
	/// </summary>
	public const float defaultHit = 0.01f;
	public const float defaultMonsterHit = 0.01f;
	public const int coinValue = 5;
	public const int rewardCoinsWin = 100;

	/// <summary>
	/// Scene names are plain strings. mainmenuScene and SCENE_MAIN_MENU hold the same text, so
	/// renaming that scene means updating both.
	/// </summary>
	public const string multiplayerScene = "MultiplayerScene";
	public const string mainmenuScene = "MainMenu";
	public const string settingsScene = "Settings";
	public const string gamePlayScene = "GamePlay";

	public const string soundOn = "Sound: ON";
	public const string soundOff = "Sound OFF";

	/// <summary>
	/// MULTIPLAYER_TIMER_TIME is a whole-number constant.
	/// </summary>
	public const int MULTIPLAYER_TIMER_TIME = 30;

	// Constantes de seleccion de pista
	public const float musicVolumeGamePlay = 0.25f;
	public const float fxVolumeGamePlay = 0.2f;

	public const int FARM_LEVEL_ID1 = 98;
	public const int FARM_LEVEL_ID2 = 99;

	// Constantes de seleccion de policia
	public const int numberOfTips = 5;


    public const int SHOW_INTERSTITIAL_CHANCE_ENDGAME = 100;

    /// <summary>
    /// The three graphics levels are 0, 2 and 5, which are not consecutive, so they cannot be
    /// stepped through by adding one.
    /// </summary>
    public const int LOW_GRAPHICS = 0;
    public const int GOOD_GRAPHICS = 2;
    public const int BEST_GRAPHICS = 5;



    // TAGS DE HeyZap
    public const string HEYZAP_TAG_REWARDED_VIDEO = "rewarded-video";
    public const string HEYZAP_TAG_REWARDED_VIDEO_GOLD = "rewarded-video-gold";
    public const string HEYZAP_TAG_REWARDED_VIDEO_MEDIC_KIT = "rewarded-video-medic-kit";

    // Videos navegación
    public const string HEYZAP_TAG_VIDEO_NAVIGATION = "video-navigation";

    // Intersticiales
    public const string HEYZAP_TAG_INTERSTITIAL_NAVIGATION = "interstitial-navigation";
    public const string HEYZAP_TAG_INTERSTITIAL_AFTER_GAME = "interstitial-after-game";
    public const string HEYZAP_TAG_INTERSTITIAL_GAME_LAUNCH = "interstitial-game-launch";

    /// <summary>
    /// LOCK_CURSOR is a const false, so any branch on it always takes the same path in every build.
    /// </summary>
    public const bool LOCK_CURSOR = false;

    public const string SCENE_MAIN_MENU = "MainMenu";
    public const string SCENE_STATS = "EscenaPuntuaciones";
    public const string DUMMY = "DummyLoading";

    /// <summary>
    /// The two bundle server bases differ only in their host part, while the path and file name
    /// constants that follow are shared by both.
    /// </summary>
    public const string AssetBundleServerUS = "http://bundlesusa.studio-host.example";
    public const string AssetBundleServerEU = "http://bundlesfr.studio-host.example";
    public const string GamePath = "/FuriousDriving/";
    public const string AssetBundlePath = "assetbundle/";
    public const string AssetBundleFile = "AssetBundleGameBasePackage";
    public const string AssetBundleFileGUI = "AssetBundleGameGUIPackage";
    public const string VersionFile = "latestversion";
    public const string CheckInternetServer = "http://www.google.com";

    /// <summary>
    /// The car and track limits are compile-time constants, so arrays sized from them get a fixed
    /// length.
    /// </summary>
    public const int MAX_NUMBER_AICARS = 16;
    public const int MAX_NUMBER_PLAYERCARS = 16;
    public const int MAX_NUMBER_TRACKS = 5;
    public const int MAX_NUMBER_DUEL_TRACKS = 4;

    public const string Track1 = "LEVEL_0_0_0";
    public const string Track2 = "LEVEL_0_0_1";
    public const string Track3 = "LEVEL_0_0_2";
    public const string Track4 = "LEVEL_0_0_3";
    public const string Track5 = "LEVEL_0_0_4";

    public const float slowMotionSpeed = 0.25f;

    /// <summary>
    /// GAMEVERSION and VERSION are independent: neither is computed from the other, so updating one
    /// leaves the other unchanged.
    /// </summary>
    public const int GAMEVERSION = 111;
    public const string VERSION = "FD_2.67";

    public const int REWARD_VIDEO_COINS = 100;
    public const int REWARD_INSTALL_GAME_COINS = 100;
    public const int MemoryRequirement = 512;
    public const int MAX_CAR_UPGRADES = 4;
    public const int REWARD_COINS_RATE_US = 200;
    public const int MAX_DUEL_RETRIES_WITHOUT_ADS = 2;

    public const string REWARDED_GAMES_URL = "http://api.studio-host.example/gamesRewarded/getRewardedGames.php";
    public const string REWARDED_GAMES_TRACK_URL = "http://api.studio-host.example/gamesRewarded/trackRewardedGames.php";

}
