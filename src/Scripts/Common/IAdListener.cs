#if UNITY_EDITOR || UNITY_ANDROID || UNITY_IPHONE
namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Interface for a Google AdMob listener.
    /// </summary>
    internal interface IAdListener
    {
        /// <summary>
        /// Called when an ad request has successfully loaded.
        /// </summary>
        void FireAdLoaded();

        /// <summary>
        /// Called when an ad request failed to load.
        /// </summary>
        void FireAdFailedToLoad(string message);

        /// <summary>
        /// Called when an ad is clicked and going to start a new activity that will 
        /// leave the application (e.g. breaking out to the Browser or Maps 
        /// application).
        /// </summary>
        void FireAdOpened();
        
        /// <summary>
        /// Called just before the ad is about to close (e.g. due to the user 
        /// clicking back from the displayed ad).
        /// </summary>
        void FireAdClosing();

        /// <summary>
        /// Called when the view is dismissed and we go back to the application.
        /// </summary>
        void FireAdClosed();

        /// <summary>
        /// Sent when the user has left the application.
        /// </summary>
        void FireAdLeftApplication();
    }
}
#endif
