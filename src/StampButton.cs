/*
 * When PushStamp is called, spawns the stamp effect prefab at the button's position and attaches
 * it to the button.
 */
using UnityEngine;

/// <summary>
/// スタンプのボタン
/// </summary>
public class StampButton : MonoBehaviour
{
    [SerializeField]
    GameObject stampEffectObj;
    [SerializeField]
    GameObject handEffect;
    public void PushStamp()
    { 
        GameObject effect= Instantiate(stampEffectObj, this.gameObject.transform.position, Quaternion.identity) as GameObject;
        effect.transform.parent = this.gameObject.transform;
        // Setting parent keeps the world scale, so the local scale is reset to 1 to make the
        // effect inherit the button's scale.
        effect.transform.localScale = new Vector3(1, 1, 1);
    }
}
