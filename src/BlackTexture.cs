/*
 * Gives this object's SpriteRenderer a sprite built from a new 32 by 32 RGBA texture without
 * mipmaps.
 */
using UnityEngine;

// Token: 0x0200000D RID: 13
public class BlackTexture : MonoBehaviour
{
	// Token: 0x0600004E RID: 78 RVA: 0x00002F84 File Offset: 0x00001184
	private void Awake()
	{
		//テクスチャ作成
		Texture2D texture = new Texture2D(32, 32, TextureFormat.RGBA32, false);
		//Spriteレンダラ取ってくる
		SpriteRenderer spriteRenderer = base.GetComponent<SpriteRenderer>();
		// The rect covers the whole texture, and the 0.5, 0.5 pivot centres the sprite on the
		// object.
		spriteRenderer.sprite = Sprite.Create(texture, new Rect(0f, 0f, 32f, 32f), new Vector2(0.5f, 0.5f));
	}
}
