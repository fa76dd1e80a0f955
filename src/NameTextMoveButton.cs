/*
 * Each press shifts nameTextPosition's local position by (90, 275), and the shifts add up: two
 * presses move it by (180, 550).
 */
using UnityEngine;

/// <summary>
/// 文字の場所を移動させるためのボタン
/// </summary>
public class NameTextMoveButton : MonoBehaviour
{
    [SerializeField]
    private GameObject nameTextPosition;

    private const float FONT_MOVE_X = 90.0f;
    private const float FONT_MOVE_Y = 275.0f;

    public void buttonPush()
    {
        //ボタンを押すと上にずれる
        nameTextPosition.transform.localPosition += new Vector3(FONT_MOVE_X, FONT_MOVE_Y,0.0f);
    }

}
