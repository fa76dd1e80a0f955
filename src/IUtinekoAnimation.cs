/*
 * Contract to load an animation's sprites and to show one of them by index.
 */
using UnityEngine;
using UnityEngine.UI;

public interface IUtinekoAnimation {
	void LoadUseSprite();
	void SetSprite( int index );
}
