/*
 * Carries a logo placement option that is given to AggregationNativeAd.SetOptionInfo.
 */
using UnityEngine;

namespace AggregationAdsSDK
{
    public class NativeAdExtraOptionInfo
    {

        public NativeLogoLocation logoLocation 
		{
			get;
			set;
		}

	}


}
