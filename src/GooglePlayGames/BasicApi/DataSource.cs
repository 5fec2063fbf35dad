namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Represents the source from which the achievement or event data should be sourced from.
    /// </summary>
    public enum DataSource
    {
        /// <summary>
        /// Default. The most recent, locally cached value is returned, refreshing the local cache
        /// from the server if it is stale.
        /// </summary>
        ReadCacheOrNetwork,

        /// <summary>
        /// Value is read from the server. Biases for the network should <b>only</b> be used when
        /// you specifically need to retrieve the most up to date value. This should mainly be used
        /// in conflict resolution.
        /// </summary>
        ReadNetworkOnly,
    }
}    // namespace GooglePlayGames.BasicApi
