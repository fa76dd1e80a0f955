namespace AggregationAdsSDK
{
    /// <summary>
    /// Interstitial Ad sdk log levels
    /// </summary>
    public static class AggregationInterstitialAdLogLevel
    {
        /// <summary>
        /// Log level: LOG_INFO
        /// </summary>
        public const string LOG_INFO = "LOG_INFO";

        /// <summary>
        /// Log level: LOG_DEBUG
        /// </summary>
        public const string LOG_DEBUG = "LOG_DEBUG";

        /// <summary>
        /// Log level: LOG_ERROR
        /// </summary>
        public const string LOG_ERROR = "LOG_ERROR";
    }
}
