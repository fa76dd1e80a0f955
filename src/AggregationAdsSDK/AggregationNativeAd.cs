/*
 * Static entry point for native ads in which every static method except InitReceiver calls
 * InitReceiver first, so any call creates the persistent receiver GameObject. Beyond that, methods
 * only log or return fixed values: GetCurrentSDKVersion returns an empty string,
 * ReportNativeAdClose and ReportNativeAdShow return false, and GetNativeAdData returns demo
 * content. Unlike the interstitial and video classes, it holds no listeners and has no instance
 * callback methods.
 */
using System;
using UnityEngine;

namespace AggregationAdsSDK
{
	public class AggregationNativeAd : MonoBehaviour
	{
		private static AggregationNativeAd _instance = null;

		#region static interface
		public class AggregationNativeAdAndroid
		{
		}

		public static void InitSDK(string appkey,string[] blockids)
		{
			InitReceiver();
		}

		public static void SetDefaultLogPrint(bool isEnable)
		{
			InitReceiver();
		}

		public static void SetDebug(bool isDebug)
		{
			InitReceiver();
		}
		
		public static void SetWriteLogFile(bool isWriteLogFile) 
		{
			InitReceiver();
		}

		public static void ValidateIntergration()
		{
			InitReceiver();
			Debug.Log("AggregationNativeAd:ValidateIntergration");
		}

		public static string GetCurrentSDKVersion()
		{
			InitReceiver();
			Debug.Log("AggregationNativeAd:GetCurrentSDKVersion");
			return String.Empty;
		}

		public static void SetLogLevel(string logLevel) 
		{
			InitReceiver();
			Debug.Log("AggregationNativeAd:SetLogLevel");
		}


        public static void SetOptionInfo(NativeAdExtraOptionInfo optionInfo)
        {
            InitReceiver();
        }

		/// <summary>
		/// The result is the same for any requested id; its blockid is always "demo_blockid".
		/// iconLocalURL ends as String.Empty after the second assignment, and
		/// mainfigureLocalImgUrls holds two empty strings.
		/// </summary>
		public static NativeAdDataInfo GetNativeAdData(string blockid) 
		{
			InitReceiver();
			NativeAdDataInfo info = new NativeAdDataInfo();
			info.blockid = "demo_blockid";
			info.adName = "demo_adName";
			info.title = "demo_title";
			info.iconLocalURL = "demo_iconLocalURL";
			info.iconLocalURL = String.Empty;
			string[] tmp = { String.Empty, String.Empty };
			info.mainfigureLocalImgUrls = tmp;
			info.descriptionText = "demo_descriptionText";
			info.rating = 5;
			info.actionLanguageText = "立即安装";
			return info;
		}
		
		public static void SetIsCanClick(string blockid, bool isCanClick) 
		{
			InitReceiver();
		}
		
		public static void ReportNativeAdClick(string blockid) 
		{
			InitReceiver();
		}
		
		public static bool ReportNativeAdClose(string blockid) 
		{
			InitReceiver();
			return false;
		}
		
		public static bool ReportNativeAdShow(string blockid, string[] location,NativeAdDetailsInfo detailsInfo) 
		{
			InitReceiver();
			return false;
		}

        /// <summary>
        /// Creates the receiver only while none is alive; DontDestroyOnLoad keeps it across scene
        /// changes.
        /// </summary>
        public static void InitReceiver()
        {
            if (_instance == null)
            {
                GameObject gameObj = new GameObject("AggregationNativeAd");
                DontDestroyOnLoad(gameObj);
                _instance = gameObj.AddComponent<AggregationNativeAd>();
            }
        }

		#endregion

	}
}
