using valvador.util;
using UnityEngine;

/// <summary>
/// String constants for XML data: a project root, bundle folder prefixes, init file paths built
/// from the init prefix, and bare user file names.
/// </summary>
public static class XmlDataFiles
{
    /// <summary>
    /// Escaped backslashes give Assets\Resources\ with backslash separators, unlike the forward
    /// slashes of the bundle prefixes.
    /// </summary>
    public const string XML_ROOT = "Assets\\Resources\\";
    public const string XML_BUNDLE_PREFIX = "data/xml/";
    public const string XML_BUNDLE_INIT_PREFIX = "data/xml/init/";
    public const string XML_BUNDLE_USER_PREFIX = "data/xml/user/";

    /// <summary>
    /// Const concatenation is done at compile time; INIT_CARD is data/xml/init/init_card, with no
    /// extension.
    /// </summary>
    public const string INIT_CARD = XML_BUNDLE_INIT_PREFIX + "init_card";
    public const string INIT_SCORE = XML_BUNDLE_INIT_PREFIX + "init_score";
    public const string INIT_THEME = XML_BUNDLE_INIT_PREFIX + "init_theme";
    public const string INIT_AVATAR = XML_BUNDLE_INIT_PREFIX + "init_avatar";
    public const string INIT_PLAYER = XML_BUNDLE_INIT_PREFIX + "init_player";
    public const string INIT_SETTING = XML_BUNDLE_INIT_PREFIX + "init_setting";
    public const string INIT_ACHIEVEMENT = XML_BUNDLE_INIT_PREFIX + "init_achievement";
    public const string INIT_LANGUAGE = XML_BUNDLE_INIT_PREFIX + "init_language";

    /// <summary>
    /// User names carry no prefix; XML_BUNDLE_USER_PREFIX is never joined to them in this class.
    /// </summary>
    public const string USER_SCORE = "user_score";
    public const string USER_THEME = "user_theme";
    public const string USER_AVATAR = "user_avatar";
    public const string USER_PLAYER = "user_player";
    public const string USER_SETTING = "user_setting";
}
