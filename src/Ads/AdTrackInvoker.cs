/*
 * When InitReceiver is first called, it creates one persistent GameObject that carries this
 * component. ReportOpenTrack and ReportLoginTrack accept an app key and have empty bodies.
 */
using UnityEngine;

namespace Ads
{
	public class AdTrackInvoker : MonoBehaviour
	{
		private static AdTrackInvoker _instance = null;

		#region static interface
		public class AdTrackInvokerAndroid
		{
		}

		public static void ReportOpenTrack(string  appkey)
		{ }

		public static void ReportLoginTrack(string appkey)
		{ }
		
		public static void InitReceiver()
		{
			if (_instance == null) 
			{
				GameObject gameObj = new GameObject("AdTrackManager");
				DontDestroyOnLoad(gameObj);
				_instance = gameObj.AddComponent<AdTrackInvoker>();
            }
        }

        #endregion
    }
}
