/*
 * Equipment screen that reloads the equipment manager each time it is enabled. When disabled, it
 * has the button maker destroy its buttons and removes its text objects. CreateTextObject builds a
 * holder scaled to this panel and places a copy of the text format inside it, and
 * DestroyTextObject removes both.
 */
using UnityEngine;

public class EquipmentPanel : MonoBehaviour {

    [SerializeField]
    GameObject equipButtonMaker;
    [SerializeField]
    private Vector3 nowTextPosition = new Vector3(0, 0, 0);
    [SerializeField]
    private Vector3 afterTextPosition = new Vector3(0, 0, 0);

    GameObject nowTextObj;
    GameObject afterTextObj;

    [SerializeField]
    GameObject textObjectFormat;

    public GameObject nowEquipmentObject;

    void Awake()
    {
    }

    void OnEnable()
    {
        EquipmentManager.instance.ReloadManager();
    }

    void CreateTextObject()
    {
        GameObject textObj = new GameObject("Text");
        textObj.transform.position = new Vector3(0, 0, 0);
        // The holder copies this panel's world scale, and the text copy then takes the holder's
        // local scale.
        textObj.transform.localScale = new Vector3(1*transform.lossyScale.x, 1*transform.lossyScale.y, 1*transform.lossyScale.z);
    
        nowTextObj = Instantiate(textObjectFormat);
        nowTextObj.name = "NowEquipText";
        textObj.transform.parent = this.transform;
        nowTextObj.transform.parent = textObj.transform;
        // The text copy sits at nowTextPosition relative to the holder.
        nowTextObj.transform.localPosition = nowTextPosition;
        nowTextObj.transform.localScale = textObj.transform.localScale;
    }

    void OnDisable()
    {
        equipButtonMaker.GetComponent<EquipButtonMaker>().Destroy();
        DestroyTextObject();
    }

    void DestroyTextObject()
    {
        // The holder is reached only through nowTextObj's parent, so when nowTextObj is null
        // nothing is destroyed.
        Transform textParent = null;

        if (nowTextObj != null)
        {
            textParent = nowTextObj.transform.parent;

            Destroy(nowTextObj);
        }

        if (textParent != null)
        {
            Destroy(textParent.gameObject);
        }
    }
}
