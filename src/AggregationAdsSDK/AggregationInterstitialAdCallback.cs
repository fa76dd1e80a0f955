namespace AggregationAdsSDK
{
    /// <summary>
    /// Interstitial Ad event callback
    /// </summary>
    public static class AggregationInterstitialAdCallback
    {
        /// <summary>
        /// Interstitial ads have been closed
        /// </summary>
        public const string AggregationInterstitialDismissScreen = "AggregationInterstitialDismissScreen";
        /// <summary>
        /// Interstitial ad displayed
        /// </summary>
        public const string AggregationInterstitialPresentScreen = "AggregationInterstitialPresentScreen";
        }
}
