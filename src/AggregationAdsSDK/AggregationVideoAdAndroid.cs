/*
 * An empty MonoBehaviour, so adding it to a GameObject adds no fields or behaviour.
 */
using UnityEngine;

namespace AggregationAdsSDK
{
	public class AggregationVideoAdAndroid : MonoBehaviour
	{
	}
}
