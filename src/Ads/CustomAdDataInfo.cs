/*
 * Holds one custom ad's text, icon locations and block id, as built by
 * CrossPromoteAd.GetCustomAdData.
 */
using UnityEngine;

namespace Ads
{
	public class CustomAdDataInfo
	{
		public string title
		{
			get;
			set;
		}
	
		public string iconURL
		{
			get;
			set;
		}
		
		public string iconLocalURL
		{
			get;
			set;
		}
		
		public string descriptionText
		{
			get;
			set;
		}
		
		public string blockid
		{
			get;
			set;
		}
	}
}
