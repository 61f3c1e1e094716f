namespace GoogleMobileAds.Common
{
    /// <summary>
    /// This interface is required to provide mobile ads platform-specific function calls.
    /// </summary>
    public interface IMobileAdsClient
    {
        /// <summary>
        /// Initializes the Mobile Ads SDK with the App ID.
        /// </summary>
        /// <param name="appId">The app ID.</param>
        void Initialize(string appId);

        /// <summary>
        /// Sets the application's volume. This should range between 0.0f
        /// (which indicates no sound at all) and 1.0f (which indicates normal
        /// volume).
        /// </summary>
        /// <param name="volume">The application's volume.</param>
        void SetApplicationVolume(float volume);

        /// <summary>
        /// Sets whether the application is muted.
        /// </summary>
        /// <param name="muted">A flag indicating whether the app should be muted.</param>
        void SetApplicationMuted(bool muted);

        /// <summary>
        /// Sets whether the app should pause when the app is put in the background.
        /// </summary>
        /// <param name="pause">A flag indicating if the app should pause on background.</param>
        void SetiOSAppPauseOnBackground(bool pause);
    }
}
