namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Numbering starts at 1, so default(LeaderboardStart) matches no named member.
    /// </summary>
    public enum LeaderboardStart
    {
        /// <summary>
        /// Indicates that the leaderboard data should start at the
        /// top of the leaderboard.
        /// </summary>
        TopScores = 1,
        /// <summary>
        /// Inidcates that the leaderboard should be centered around
        /// the player's score.
        /// </summary>
        PlayerCentered = 2,
    }
}
