/// <summary>
/// Holds string keys as constants, grouped by screen area: 11 buttons, 12 avatar names, 20
/// achievement names, 3 inbox texts, 2 game popup headers, 6 confirmation texts and 6 info popup
/// texts. Each group's values share a prefix, such as btn_, avatar_name_ or confirm_popup_info_.
/// Numbered series run without gaps, from 1 to 12 for avatars and from 1 to 20 for achievements.
/// The values are of the same kind as TranslationData.Keyword, so a value must stay exactly as
/// written for such a lookup to match. Since these are const, their values are compiled into the
/// code that uses them, so a change needs that code rebuilt.
/// </summary>
public class TranslationKeywords
{
    #region Buttons
    
    public const string BTN_OK = "btn_ok";
    public const string BTN_CANCEL = "btn_cancel";
    public const string BTN_YES = "btn_yes";
    public const string BTN_NO = "btn_no";
    public const string BTN_LOGIN = "btn_login";
    public const string BTN_PLAY_AGAIN = "btn_playAgain";
    public const string BTN_HOME = "btn_home";
    public const string BTN_RATE_US = "btn_rateUs";
    public const string BTN_ON = "btn_on";
    public const string BTN_OFF = "btn_off";
    public const string BTN_PASS = "btn_pass";
    
    #endregion

    #region Avatar
    
    public const string AVATAR_NAME_1 = "avatar_name_1";
    public const string AVATAR_NAME_2 = "avatar_name_2";
    public const string AVATAR_NAME_3 = "avatar_name_3";
    public const string AVATAR_NAME_4 = "avatar_name_4";
    public const string AVATAR_NAME_5 = "avatar_name_5";
    public const string AVATAR_NAME_6 = "avatar_name_6";
    public const string AVATAR_NAME_7 = "avatar_name_7";
    public const string AVATAR_NAME_8 = "avatar_name_8";
    public const string AVATAR_NAME_9 = "avatar_name_9";
    public const string AVATAR_NAME_10 = "avatar_name_10";
    public const string AVATAR_NAME_11 = "avatar_name_11";
    public const string AVATAR_NAME_12 = "avatar_name_12";

    #endregion

    #region Achievement
    
    public const string ACHIEVEMENT_NAME_1 = "achievement_name_1";
    public const string ACHIEVEMENT_NAME_2 = "achievement_name_2";
    public const string ACHIEVEMENT_NAME_3 = "achievement_name_3";
    public const string ACHIEVEMENT_NAME_4 = "achievement_name_4";
    public const string ACHIEVEMENT_NAME_5 = "achievement_name_5";
    public const string ACHIEVEMENT_NAME_6 = "achievement_name_6";
    public const string ACHIEVEMENT_NAME_7 = "achievement_name_7";
    public const string ACHIEVEMENT_NAME_8 = "achievement_name_8";
    public const string ACHIEVEMENT_NAME_9 = "achievement_name_9";
    public const string ACHIEVEMENT_NAME_10 = "achievement_name_10";
    public const string ACHIEVEMENT_NAME_11 = "achievement_name_11";
    public const string ACHIEVEMENT_NAME_12 = "achievement_name_12";
    public const string ACHIEVEMENT_NAME_13 = "achievement_name_13";
    public const string ACHIEVEMENT_NAME_14 = "achievement_name_14";
    public const string ACHIEVEMENT_NAME_15 = "achievement_name_15";
    public const string ACHIEVEMENT_NAME_16 = "achievement_name_16";
    public const string ACHIEVEMENT_NAME_17 = "achievement_name_17";
    public const string ACHIEVEMENT_NAME_18 = "achievement_name_18";
    public const string ACHIEVEMENT_NAME_19 = "achievement_name_19";
    public const string ACHIEVEMENT_NAME_20 = "achievement_name_20";
    
    #endregion
    
    #region Inbox
    
    public const string INFO_TEXT_RATE_US = "info_rate_us";
    public const string INFO_TEXT_AVAILABLE = "info_available";
    public const string INFO_TEXT_ACTIVE = "info_active";
    
    #endregion
    
    #region Game Popups
    
    public const string GAME_WON_POPUP_HEADER = "gameWon_popup_header";
    public const string GAME_LOST_POPUP_HEADER = "gameLost_popup_header";
    
    #endregion

    #region Confirmation Popup

    public const string CONFIRM_POPUP_INFO_SELECT_THEME = "confirm_popup_info_selectTheme";
    public const string CONFIRM_POPUP_INFO_SIGN_IN = "confirm_popup_info_signIn";
    public const string CONFIRM_POPUP_INFO_RETURN_HOME = "confirm_popup_info_returnHome";
    public const string CONFIRM_POPUP_INFO_RESET_GAME = "confirm_popup_info_resetGame";
    public const string CONFIRM_POPUP_INFO_EXIT_GAME = "confirm_popup_info_exitGame";
    public const string CONFIRM_POPUP_INFO_DO_YOU_LIKE = "confirm_popup_info_doYouLike";
    
    #endregion

    #region Info Popup

    public const string RANK_0_TITLE = "info_rank_0_title";
    public const string RANK_UNLOCK_TITLE = "info_rank_unlock_title";
    public const string GAME_TYPE_TITLE_1 = "info_gameType_title_1";
    public const string GAME_TYPE_TITLE_2 = "info_gameType_title_2";
    public const string BEST_DIFFICULTY_INFO_TITLE_1 = "info_bestDificulty_title_1";
    public const string BEST_DIFFICULTY_INFO_TITLE_2 = "info_bestDificulty_title_2";
    
    #endregion
}
