namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the current user's gender information.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Gender not specified.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Male gender.
        /// </summary>
        Male = 1,

        /// <summary>
        /// Female gender.
        /// </summary>
        Female = 2
    }
}
