namespace AggregationAdsSDK
{
    /// <summary>
    /// Video Ad event callback
    /// </summary>
    public static class AggregationVideoAdkCallback
    {
        /// <summary>
        /// Video ad game data error message
        /// </summary>
        public const string PlayVideoAdError = "PlayVideoAdError";
        /// <summary>
        /// Play video ads to get the effectiveness of the reward
        /// </summary>
        public const string AggregationVideoAdCanSendReward = "AggregationVideoAdCanSendReward";
        /// <summary>
        /// Play Video ads get the rewards invalid
        /// </summary>
        public const string AggregationVideoAdCannotSendReward = "AggregationVideoAdCannotSendReward";
    }
}
