using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 数字の絵: 桁ごとの数字の絵に替える.
/// </summary>
public class NumberImage : MonoBehaviour
{
    [SerializeField] Sprite[] numberSprite;

    //digits[index] の絵を value の digitDivisor の位の数字にする
    public void NumberImageUpadte(long value, int digitDivisor, GameObject[] digits, int index)
    {
        digits[index].GetComponent<Image>().sprite = numberSprite[value / digitDivisor % 10];
    }

    //obj の絵を score の digitDivisor の位の数字にする
    public void NumberImageInstanceUpadte(int score, int digitDivisor, GameObject obj)
    {
        obj.GetComponent<Image>().sprite = numberSprite[score / digitDivisor % 10];
    }
}
