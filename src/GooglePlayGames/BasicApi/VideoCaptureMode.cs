namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// We have two modes: Static file or continuous stream.
    /// </summary>
    public enum VideoCaptureMode
    {
        /// <summary>
        /// File is 0, so default(VideoCaptureMode) is File, not Unknown.
        /// </summary>
        Unknown = -1,
        File = 0,
        Stream = 1,
    }
}
