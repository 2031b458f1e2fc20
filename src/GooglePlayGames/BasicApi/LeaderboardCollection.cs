namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Leaderboard collection. This represents the leaderboard collection for which
    /// to retrieve data from for a leaderboard.
    /// </summary>
    /// <para /> If problems occur, you can login on
    /// https://play.google.com/apps/publish/ to check your achievement/event/leaderboard setup.
    /// For further help please visit:
    /// <a href="https://developers.google.com/games/services/android/troubleshooting">
    /// Troubleshooting Play Games Services on Android
    /// </a>.
    public enum LeaderboardCollection
    {
        /// <summary>
        /// Retrieve data for the public leaderboard.
        /// </summary>
        Public = 1,
        /// <summary>
        /// Retrieve data for the social leaderboard.
        /// </summary>
        Social = 2,
    }
}
