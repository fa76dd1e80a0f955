/*
 * Static entry point for interstitial ads. Most configuration, show and preload methods have empty
 * bodies or only log, and IsAvailable always returns false. Results flow back through instance
 * methods on the component that InitReceiver creates: each takes one string, splits it into fields
 * and forwards them to a static listener if one is set. SetCallback splits on commas and uses
 * AdInterstitialListener; the other four callbacks split on "<&&>" and use their own public
 * listener fields, which callers assign directly. Each listener holds one delegate, so assigning
 * one replaces the previous one.
 */
using System;
using UnityEngine;

namespace AggregationAdsSDK
{
	public class AggregationInterstitialAd : MonoBehaviour
	{
		private static AggregationInterstitialAd _instance = null;

		/// <summary>
		/// Receives (status, blockid) from SetCallback, and SetInterstitialListener replaces it
		/// outright.
		/// </summary>
		public static Action<string, string> AdInterstitialListener = null;

		/// <summary>
		/// Called with (blockid, code, platform) by SetLoadFailCallback.
		/// </summary>
		public static Action<string,string,string> InterstitialAdLoadFailListener;

		public static Action<string,string,string> InterstitialAdShowFailListener;

		public static Action<string,string> InterstitialAdDidPresentListener;

		public static Action<string,string> InterstitialAdDidDismissListener;

		/// <summary>
		/// Only logs the running Unity version; it does not call InitReceiver.
		/// </summary>
		public static void InitSDK(string appkey)
		{
            string version = Application.unityVersion;
            Debug.Log("Version of the runtime: " + version);
		}
		
		public static void SetDefaultLogPrint(bool isEnable)
		{
		}
		
		public static void SetDebug(bool isDebug)
		{
		}
		
		public static void SetWriteLogFile(bool isWriteLogFile) 
		{
		}

		public static void ValidateIntergration()
		{
			InitReceiver();
			Debug.Log("AggregationInterstitialAd:ValidateIntergration");
		}

		public static void ShowCache(string blockid)
		{
		}
		
		public static void ShowCache(string blockid, Action<string ,string> interstitialAdDidPresentListener ,Action<string ,string> interstitialAdDidDismissListener ,Action<string ,string,string> interstitialAdShowFailListener)
		{
		}

		public static void Preload(string blockid)
		{
		}

		public static void Preload(string blockid ,Action<string ,string,string> interstitialAdLoadFailListener)
		{
		}
		
		public static void SetLogLevel(string logLevel) 
		{
			InitReceiver();
			Debug.Log("AggregationInterstitialAd:SetLogLevel");
		}

		public static void SetGameVersion(string gameVersion)
		{
			InitReceiver();
			Debug.Log("AggregationInterstitialAd:SetGameVersion");
		}

		public static bool IsAvailable(string blockid)
		{
			InitReceiver();
			Debug.Log("AggregationInterstitialAd:IsAvailable");
			return false;
		}
		
		public static void SetInterstitialListener(Action<string ,string> listener)
		{
			InitReceiver();
			AdInterstitialListener = listener;
		}

		public static void InitReceiver()
		{
			if (_instance == null) 
			{
				GameObject gameObj = new GameObject("AggregationInterstitialAd");
				DontDestroyOnLoad(gameObj);
				_instance = gameObj.AddComponent<AggregationInterstitialAd>();
			}
		}

		/// <summary>
		/// Expects "status,blockid": for example, "x,b1" gives status "x" and block id "b1". Fields
		/// after the second are dropped, and a message without a comma throws
		/// IndexOutOfRangeException.
		/// </summary>
		public  void SetCallback(string message)
		{
			string[] strs = message.Split(new char[] { ','});
			string JSstatus = strs[0];
			string blockid = strs[1];
			SetInterstitialStateAndBlockid(JSstatus, blockid);
		}

		protected static void SetInterstitialStateAndBlockid(string interstitialCallbackFunction, string blockid)
		{
			if (AdInterstitialListener != null) 
			{
				AdInterstitialListener(interstitialCallbackFunction, blockid);
			}
		}
		
		/// <summary>
		/// The message is split only when a listener is set, so with no listener it is never
		/// parsed.
		/// </summary>
		public  void SetLoadFailCallback(string message)
		{
			if (InterstitialAdLoadFailListener != null) 
			{
				// "<&&>" contains no regex metacharacters, so it matches literally. Fields arrive
				// as blockid, code, platform: "b1<&&>3<&&>p" calls the listener with ("b1", "3",
				// "p"). A message with fewer than three fields throws.
				string[] msgArray = System.Text.RegularExpressions.Regex.Split(message, "<&&>", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
				string blockid = msgArray[0];
				string platform = msgArray[2];
				string code = msgArray[1];
				InterstitialAdLoadFailListener(blockid, code, platform);
			}
		}

        public  void SetShowFailCallback(string message)
		{
			if (InterstitialAdShowFailListener != null) 
			{
				// Uses the same three-field layout and argument order as SetLoadFailCallback.
				string[] msgArray = System.Text.RegularExpressions.Regex.Split(message, "<&&>", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
				string blockid = msgArray[0];
				string platform = msgArray[2];
				string code = msgArray[1];
				InterstitialAdShowFailListener(blockid, code, platform);
			}
		}
		
		public  void SetDidPresentCallback(string message)
		{
			if (InterstitialAdDidPresentListener != null) 
			{
				// Here the message puts platform first and blockid second, and the listener
				// receives them in that order. This differs from SetCallback, where the block id
				// comes second after a status.
				string[] msgArray = System.Text.RegularExpressions.Regex.Split(message, "<&&>", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
				string platform = msgArray[0];
				string blockid = msgArray[1];
				InterstitialAdDidPresentListener(platform, blockid);
			}
		}
		
		public  void SetDidDismissCallback(string message)
		{
			if (InterstitialAdDidDismissListener != null) 
			{
				// Uses the same platform-then-blockid layout as SetDidPresentCallback.
				string[] msgArray = System.Text.RegularExpressions.Regex.Split(message, "<&&>", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
				string platform = msgArray[0];
				string blockid = msgArray[1];
				InterstitialAdDidDismissListener(platform, blockid);
			}
		}
	}

	public class AggregatioInterstitialAdAndroid
	{
	}
}
