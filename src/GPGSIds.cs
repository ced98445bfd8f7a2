/// <summary>
/// Holds game-service id strings as constants: twenty achievement ranks and two score leaderboards,
/// one of them for iOS.
/// </summary>
public static class GPGSIds
{
    /// <summary>
    /// Being const, each value is copied into calling code when that code compiles, so changing one
    /// needs the callers rebuilt too.
    /// </summary>
    public const string achievement_i_lieutenant = "ACHIEVEMENT_ID_I_LIEUTENANT";
    public const string achievement_sergeant_s = "ACHIEVEMENT_ID_SERGEANT_S";
    public const string achievement_captain = "ACHIEVEMENT_ID_CAPTAIN";
    public const string achievement_corporal = "ACHIEVEMENT_ID_CORPORAL";
    public const string achievement_colonel = "ACHIEVEMENT_ID_COLONEL";
    public const string achievement_sergeant = "ACHIEVEMENT_ID_SERGEANT";
    public const string achievement_sergeant_m = "ACHIEVEMENT_ID_SERGEANT_M";
    public const string achievement_l_general = "ACHIEVEMENT_ID_L_GENERAL";
    public const string achievement_ii_lieutenant = "ACHIEVEMENT_ID_II_LIEUTENANT";
    public const string achievement_b_general = "ACHIEVEMENT_ID_B_GENERAL";
    public const string achievement_vice_admiral = "ACHIEVEMENT_ID_VICE_ADMIRAL";
    public const string achievement_l_colonel = "ACHIEVEMENT_ID_L_COLONEL";
    public const string achievement_general = "ACHIEVEMENT_ID_GENERAL";
    public const string achievement_m_general = "ACHIEVEMENT_ID_M_GENERAL";
    public const string achievement_private = "ACHIEVEMENT_ID_PRIVATE";
    public const string achievement_marshal = "ACHIEVEMENT_ID_MARSHAL";
    public const string achievement_major = "ACHIEVEMENT_ID_MAJOR";
    public const string achievement_g_commander = "ACHIEVEMENT_ID_G_COMMANDER";
    public const string achievement_chief_of_army = "ACHIEVEMENT_ID_CHIEF_OF_ARMY";
    public const string achievement_officer_cadet = "ACHIEVEMENT_ID_OFFICER_CADET";
    /// <summary>
    /// The score leaderboard has a separate iOS id, so the caller has to choose one per platform.
    /// </summary>
    public const string leaderboard_score = "LEADERBOARD_ID_SCORE";
    public const string leaderboard_score_IOS = "LEADERBOARD_ID_SCORE_IOS";
}
