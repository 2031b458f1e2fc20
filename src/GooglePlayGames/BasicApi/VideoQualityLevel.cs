namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Video quality levels.
    /// </summary>
    public enum VideoQualityLevel
    {
        /// <summary>
        /// The numbers rise with quality. SD is 0, so it is the default value.
        /// </summary>
        Unknown = -1,
        SD = 0,
        HD = 1,
        XHD = 2,
        FullHD = 3,
    }
}
