/*
 * Flick directions numbered from 0, so NO_FLICK is 4.
 */
using UnityEngine;

namespace Swipe
{
	//フリック方向
	public enum DIRECTION{
		FLICK_UP = 0,
		FLICK_DOWN,
		FLICK_RIGHT,
		FLICK_LEFT,
		NO_FLICK,
	}
}
