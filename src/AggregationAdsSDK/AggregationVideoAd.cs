/*
 * Static entry point for rewarded video ads. Configuration, Show and IsAvailable only log, and
 * IsAvailable always returns false. Every static method except SetDefaultLogPrint and InitReceiver
 * itself calls InitReceiver first. Results come back through two instance methods on the receiver
 * component: SetCallback splits "msg,blockid" and forwards it to the video listener, and
 * SetErrorMsgCallback forwards the raw string to the error listener. Each listener is a single
 * private field that its setter replaces.
 */
using System;
using UnityEngine;

namespace AggregationAdsSDK
{
	public class AggregationVideoAd : MonoBehaviour
	{
		public delegate void VideoAdListener(string msg,string blockid);

		public delegate void VideoAdErrorMsgListener(string msg);



		private static AggregationVideoAd _instance = null;

		private static VideoAdListener videoAdListener = null;

		private static VideoAdErrorMsgListener videoAdErrorMsgListener;

		public static void InitSDK(string appkey, string[] blockids)
		{
			InitReceiver();
			Debug.Log("AggregationVideoAd:InitSDK");
		}

		public static void SetDefaultLogPrint(bool isEnable)
		{
		}
		public static void SetDebug(bool isDebug)
		{
			InitReceiver();
			Debug.Log("AggregationVideoAd:SetDebug:"+isDebug);
		}
		
		public static void SetWriteLogFile(bool isWriteLogFile) 
		{
			InitReceiver();
			Debug.Log("AggregationVideoAd:SetWriteLogFile:"+isWriteLogFile);
		}

		public static void Show(string blockid)
		{
			InitReceiver();
			Debug.Log("AggregationVideoAd:Show");
		}

		public static bool IsAvailable(string blockid)
		{
			InitReceiver();
			Debug.Log("AggregationVideoAd:IsAvailable");
			return false;
		}
		
		public static void ValidateIntergration()
		{
			InitReceiver();
			Debug.Log("AggregationVideoAd:ValidateIntergration");
		}

		public static void SetVideoAdListener(VideoAdListener listener)
		{
			InitReceiver();
			videoAdListener = listener;
		}

		public static void SetVideoAdErrorMsgListener(VideoAdErrorMsgListener listener)
		{
			InitReceiver();
			videoAdErrorMsgListener = listener;
		}

		public static void InitReceiver()
		{
			if (_instance == null) 
			{
				GameObject gameObj = new GameObject("AggregationVideoAd");
				DontDestroyOnLoad(gameObj);
				_instance = gameObj.AddComponent<AggregationVideoAd>();
			}
		}
		
		/// <summary>
		/// Needs at least one comma: "m,b2" gives msg "m" and block id "b2", and a message without
		/// a comma throws IndexOutOfRangeException.
		/// </summary>
		public  void SetCallback(string message)
		{
			string[] strs = message.Split(new char[] { ','});
			string JSstatus = strs[0];
			string blockid = strs[1];
			SetCallbackForBlockid(JSstatus, blockid);
		}

		/// <summary>
		/// Passes the message through without splitting, commas included, and only when an error
		/// listener is set.
		/// </summary>
		public  void SetErrorMsgCallback(string message)
		{
			if (videoAdErrorMsgListener != null) 
			{
				videoAdErrorMsgListener(message);
			}
		}
		
		protected static void SetCallbackForBlockid(string msg, string blockid)
		{
			if (videoAdListener != null) 
			{
				videoAdListener(msg, blockid);
			}
		}
		
	}
}
