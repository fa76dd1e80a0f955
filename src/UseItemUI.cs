/*
 * Shows an item's standby icon: StandbySprite[0] when RunReadyManager reports the item of this
 * kind as not in use, and StandbySprite[1] when it is, so the array needs at least two sprites.
 */
using UnityEngine;

public class UseItemUI : MonoBehaviour
{

    [SerializeField]
    ItemData.ITEM_KIND kind;
    UnityEngine.UI.Image image;

    public Sprite[] StandbySprite;

    int spriteNum = 0;

    void Start ()
    {
        image = this.gameObject.GetComponent<UnityEngine.UI.Image>();
        if(RunReadyManager.Instance.GetItemUse((int)kind) == false)
        {
            spriteNum = 0;
        }

        if (RunReadyManager.Instance.GetItemUse((int)kind) == true)
        {
            spriteNum = 1;
        }

        image.sprite = StandbySprite[spriteNum];

    }
}
