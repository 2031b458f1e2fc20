namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Capture overlay states.
    /// </summary>
    public enum VideoCaptureOverlayState
    {
        /// <summary>
        /// No member is 0, so the default value is neither Unknown nor Shown.
        /// </summary>
        Unknown = -1,
        Shown = 1,
        Started = 2,
        Stopped = 3,
        Dismissed = 4,
    }
}
