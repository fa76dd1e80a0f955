using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Image の絵を替える.
/// </summary>
public static class SpriteChanger
{
    //isNativeSize なら Image の大きさを絵に合わせる
    public static void ChangeSprite(Image image, Sprite sprite, bool isNativeSize = false)
    {
        image.sprite = sprite;
        if (isNativeSize)
        {
            image.SetNativeSize();
        }
    }
}
