using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 数字の絵: 桁ごとの数字の絵に替える.
/// </summary>
public class NumberImage : MonoBehaviour
{
    [SerializeField] Sprite[] numberSprite;

    //obj の絵を score の digitDivisor の位の数字にする
    public void NumberImageInstanceUpadte(int score, int digitDivisor, GameObject obj)
    {
        obj.GetComponent<Image>().sprite = numberSprite[score / digitDivisor % 10];
    }
}
