/// <summary>
/// Collects the leaderboard and achievement identifier strings in one place: six best-distance
/// leaderboards, one for each level from 1 to 6, and six achievements, a master and a king each for
/// coins, gems and levels. Being const, each value is compiled into every place that uses it, so
/// changing one needs those callers rebuilt.
/// </summary>
public static class AndroidGPGSConstants
{
    public const string leaderboard_level2_best_distance = "YOUR_LEADERBOARD_LEVEL2_ID";
    public const string leaderboard_level1_best_distance = "YOUR_LEADERBOARD_LEVEL1_ID";
    public const string leaderboard_level6_best_distance = "YOUR_LEADERBOARD_LEVEL6_ID";
    public const string achievement_gem_king = "YOUR_ACHIEVEMENT_GEM_KING_ID";
    public const string leaderboard_level4_best_distance = "YOUR_LEADERBOARD_LEVEL4_ID";
    public const string leaderboard_level5_best_distance = "YOUR_LEADERBOARD_LEVEL5_ID";
    public const string achievement_level_master = "YOUR_ACHIEVEMENT_LEVEL_MASTER_ID";
    public const string leaderboard_level3_best_distance = "YOUR_LEADERBOARD_LEVEL3_ID";
    public const string achievement_coin_king = "YOUR_ACHIEVEMENT_COIN_KING_ID";
    public const string achievement_coin_master = "YOUR_ACHIEVEMENT_COIN_MASTER_ID";
    public const string achievement_gem_master = "YOUR_ACHIEVEMENT_GEM_MASTER_ID";
    public const string achievement_level_king = "YOUR_ACHIEVEMENT_LEVEL_KING_ID";
}
