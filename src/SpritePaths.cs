using UnityEngine;

/// <summary>
/// Brown icon sprite paths, held in writable static fields rather than constants.
/// </summary>
public class SpritePaths
{
    public static string ICON_AVATAR_BROWN = "sprites\\icons\\icon_avatar_brown";
    public static string ICON_QUESTION_BROWN = "sprites\\icons\\icon_question_brown";
    public static string ICON_VIDEO_BROWN = "sprites\\icons\\icon_video_brown";
}
