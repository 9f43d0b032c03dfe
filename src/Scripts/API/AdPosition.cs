namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The screen position of the banner.
    /// </summary>
    public enum AdPosition
    {
        Top,
        Bottom
    };
}
