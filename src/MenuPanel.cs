/*
 * Links to the neighbouring menu panels; either is null when unset.
 */
using UnityEngine;

public class MenuPanel : MonoBehaviour {
	public MenuPanel prev = null;
	public MenuPanel next = null;
}
