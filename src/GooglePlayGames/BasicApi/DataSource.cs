namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Represents a data source. Local data is faster, but remote data
    /// is more up to date. Clients can make their choice based on the
    /// immediacy required.
    /// </summary>
    public enum DataSource
    {
        /// <summary>
        /// Read data from the local cache, or from network if not available
        /// in the cache.
        /// </summary>
        ReadCacheOrNetwork = 0,
        /// <summary>
        /// Read data from the network only.
        /// </summary>
        ReadNetworkOnly = 1,
    }
}
