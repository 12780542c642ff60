namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents user gender options.
    /// </summary>
    public enum Gender
    {
        // Lists values assigned to different gender options.
        Unknown,
        /// <summary>
        /// Unknown is the default value at 0.
        /// </summary>
        Male,
        Female
    }
}
