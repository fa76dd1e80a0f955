/*
 * Gives this object's SpriteRenderer a sprite built from a new 32 by 32 RGBA texture without
 * mipmaps.
 */
using UnityEngine;

public class BlackTexture : MonoBehaviour
{
	private void Awake()
	{
		//テクスチャ作成
		Texture2D texture = new Texture2D(32, 32, TextureFormat.RGBA32, false);
		//Spriteレンダラ取ってくる
		SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
		// The rect covers the whole texture, and the 0.5, 0.5 pivot centres the sprite on the
		// object.
		spriteRenderer.sprite = Sprite.Create(texture, new Rect(0f, 0f, 32f, 32f), new Vector2(0.5f, 0.5f));
	}
}
