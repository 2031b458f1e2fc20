/*
 * THIS FILE IS AUTO-GENERATED. DO NOT MODIFY!!
 */

public static class GPGS
{
    /// <summary>
    /// Achievement IDs hold the same strings as the same-named constants in GPGSIds; the @ verbatim
    /// prefix changes nothing here because none contains a backslash or quote.
    /// </summary>
    public const string achievement_gatherer__i = @"YOUR_ACHIEVEMENT_GATHERER_I_ID";
    public const string achievement_gatherer__ii = @"YOUR_ACHIEVEMENT_GATHERER_II_ID";
    public const string achievement_gatherer__iii = @"YOUR_ACHIEVEMENT_GATHERER_III_ID";
    public const string achievement_new_recruit = @"YOUR_ACHIEVEMENT_NEW_RECRUIT_ID";
    public const string achievement_road_to_glory__i = @"YOUR_ACHIEVEMENT_ROAD_TO_GLORY_I_ID";
    public const string achievement_road_to_glory__ii = @"YOUR_ACHIEVEMENT_ROAD_TO_GLORY_II_ID";
    public const string achievement_road_to_glory__iii = @"YOUR_ACHIEVEMENT_ROAD_TO_GLORY_III_ID";
    public const string achievement_road_to_glory__iv = @"YOUR_ACHIEVEMENT_ROAD_TO_GLORY_IV_ID";
    public const string achievement_friend_in_need__i = @"YOUR_ACHIEVEMENT_FRIEND_IN_NEED_I_ID";
    public const string achievement_friend_in_need__ii = @"YOUR_ACHIEVEMENT_FRIEND_IN_NEED_II_ID";
    public const string achievement_friend_in_need__iii = @"YOUR_ACHIEVEMENT_FRIEND_IN_NEED_III_ID";
    public const string achievement_friend_in_need__iv = @"YOUR_ACHIEVEMENT_FRIEND_IN_NEED_IV_ID";
    /// <summary>
    /// Leaderboard IDs; as consts they are copied into each use site at compile time, so a changed
    /// value needs those callers rebuilt.
    /// </summary>
    public const string leaderboard_landmaster = @"YOUR_LEADERBOARD_LANDMASTER_ID";
    public const string leaderboard_deathkisser = @"YOUR_LEADERBOARD_DEATHKISSER_ID";
}
