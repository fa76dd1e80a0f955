/*
 * Nested sprite lists; Unity does not serialize these, so fill them from code.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public struct AnimationSpriteList{
	public List<List<Sprite>> _SpriteList;	//!< 位置さえ守れば動的にspriteをセットしても良い.
}
