/*
 * Holds one flag that is passed with a shown ad to AggregationNativeAd.ReportNativeAdShow.
 */
using UnityEngine;

namespace AggregationAdsSDK
{
	public class NativeAdDetailsInfo
	{
		public bool isGame 
		{
			get;
			set;
		}

	}
}
