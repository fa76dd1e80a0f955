/*
 * Static entry point for cross-promotion window ads and custom ads. Its methods either do nothing
 * or return fixed values: both readiness checks always return true, GetCustomAdData returns demo
 * text carrying the requested block id, and GetSizeForTemplate returns a zero vector. No other
 * method here calls InitReceiver, so a caller that needs the persistent receiver GameObject must
 * call it directly.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace Ads
{
	public class CrossPromoteAd : MonoBehaviour
	{
		private static CrossPromoteAd _instance = null;
		
		#region static interface
		public class CrossPromoteAdAndroid
		{
		}


		public static void SetTestEnvironment()
		{}

		public static void InitSDK(string appkey)
		{}

		public static void PreloadCustomWindowAd(string windowBlockid, string listBlockid)
		{}

		public static void SetDefaultLogPrint(bool isEnable)
		{}

		public static bool IsWindowAdReady()
		{ 
			return true;
		}
		
		public static void PresentWindowAd()
		{}

		public static void LoadCustomBannerAdData(string blockid)
		{}

		public static bool IsCustomAdReady(string blockid)
		{ 
			return true;
		}

		public static CustomAdDataInfo GetCustomAdData(string blockid)
		{
            return new CustomAdDataInfo
            {
                title = "demo title",
                descriptionText = "demo desc",
                iconLocalURL = String.Empty,
                iconURL = String.Empty,
                blockid = blockid
            };
        }

		public static void ReportCustomAdClick(string blockid)
		{}

		public static void ReportCustomAdClose(string blockid, bool useTemplate)
		{}

		public static Vector2 GetSizeForTemplate(string showTemplate)
		{
			return new Vector2();
		}

		public static void ShowCustomAd(string blockid, string templateDefine, Vector2 pos, Vector2 size, Dictionary<string, string> extraInfo)
		{}

		public static void ShowCustomAd(string blockid, string templateDefine, int pos, Dictionary<string, string> extraInfo)
		{}

		public static void ReportCustomAdShow(string blockid)
		{}

		/// <summary>
		/// Repeat calls create nothing new while the stored component is alive. Unity's overloaded
		/// == treats a destroyed component as null, so a fresh GameObject is made after
		/// destruction. DontDestroyOnLoad keeps the GameObject across scene loads.
		/// </summary>
		public static void InitReceiver()
		{
			if (_instance == null) 
			{
				GameObject gameObj = new GameObject("CrossPromoteAd");
				DontDestroyOnLoad(gameObj);
				_instance = gameObj.AddComponent<CrossPromoteAd>();
			}
		}
		
		#endregion
	}
}
