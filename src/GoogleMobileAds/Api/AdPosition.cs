namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the position of an ad when shown on screen.
    /// </summary>
    public enum AdPosition
    {
        // Lists values assigned to different ad positions.
        Top,
        /// <summary>
        /// Values follow declaration order, so Top is 0; reordering changes the numbers.
        /// </summary>
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
        Center
    }
}
