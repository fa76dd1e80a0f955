/*
 * Holds one native ad's display content: names, text, local image paths and an integer rating, as
 * returned by AggregationNativeAd.GetNativeAdData.
 */
using UnityEngine;

namespace AggregationAdsSDK
{
	public class NativeAdDataInfo
	{

		public string blockid
		{
			get;
			set;
		}
		
		public string adName
		{
			get;
			set;
		}
		
		public string title
		{
			get;
			set;
		}
		
		public string iconLocalURL
		{
			get;
			set;
		}
		
		
		public string[] mainfigureLocalImgUrls
		{
			get;
			set;
		}
		
		public string descriptionText
		{
			get;
			set;
		}
		
		public int rating
		{
			get;
			set;
		}

		public string actionLanguageText
		{
			get;
			set;
		}

	}
}
