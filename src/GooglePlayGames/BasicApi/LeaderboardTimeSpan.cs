namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Leaderboard time span.
    /// This represents the time span over which the scores in a leaderboard are aggregated.
    /// </summary>
    public enum LeaderboardTimeSpan
    {
        /// <summary>
        /// Scores should be summed up over the last day.
        /// </summary>
        Daily = 1,
        /// <summary>
        /// Scores should be summed up over the last week.
        /// </summary>
        Weekly = 2,
        /// <summary>
        /// Scores are calculated for all time.
        /// </summary>
        AllTime = 3,
    }
}
