namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Utility enumeration used to specify a user's gender.
    /// </summary>
    public enum Gender
    {
        Unknown,
        Male,
        Female
    }
}
