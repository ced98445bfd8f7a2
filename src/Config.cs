/*
 * Constants grouped by feature: store links, rewarded ad count, theme sprite folder and name
 * prefixes, an AdMob test device id, the played card limit, and bid popup timing and caps.
 */
using UnityEngine;


public class Config
{
    #region Social

    public const string APP_URL_PLAY_STORE = "market://details?id=net.norlaza.spades";
    public const string APP_URL_APPLE_STORE = "itms-apps://itunes.apple.com/app/id123123";

    #endregion

    #region Ads

    public const int ADS_REWARDED_SHOW_GAME_PLAY_COUNT = 1;

    #endregion

    #region Theme Settings

    /// <summary>
    /// The escaped backslashes yield a single backslash between folders.
    /// </summary>
    public const string THEME_PATH = "sprites\\_themes\\";

    // BoardView
    public const string THEME_BOARD_BG_SPRITE_NAME_PREFIX = "board_bg_";
    public const string THEME_BOARD_BOARD_SPRITE_NAME_PREFIX = "board_";
    public const string THEME_BOARD_BOARD_AVATAR_BG_PREFIX = "board_avatarBg_";
    public const string THEME_BOARD_BOARD_SCORE_BG_PREFIX = "board_scoreBg_";
    public const string THEME_BOARD_BOARD_STATE_PLAY_PREFIX = "board_statePlay_";


    // CardView
    public const string THEME_CARD_BACK_PREFIX = "card_bg_";

    #endregion

    #region AdMob Test Device Ids

    /// <summary>
    /// adb logcat -d | grep "Use RequestConfiguration.Builder().setTestDeviceIds"
    /// </summary>
    public const string TEST_DEVICE_ID_ANDROID_HTC_M8 = "YOUR_TEST_DEVICE_ID";

    #endregion

    #region GamePlay

    /// <summary>
    /// Equals the four player seats in Holder and PlayerId.
    /// </summary>
    public const int MAX_PLAYED_CARD_COUNT = 4;

    #endregion

    #region SelectBidPopup

    public const float SELECT_BID_TURN_WAIT_TIME = 1.1f;
    /// <summary>
    /// All three bid caps are 7, so the two Ihale values are equal; the Bid enum itself runs up to
    /// Thirteen.
    /// </summary>
    public const int MAX_BID_FOR_BATAK = 7;

    public const int MAX_BID_FOR_IHALE_WITH_HASUPPER = 7;
    public const int MAX_BID_FOR_IHALE_WITHOUT_HASUPPER = 7;

    #endregion
}
