/*
 * Builds a labelled list for one cat: a centred name text, then equipment names laid out two per
 * row, then a copy of nextMaker placed below the last row. That copy carries its own
 * CapsuleListTextMaker, whose Start repeats the process. A chain of prefabs therefore stacks
 * entries one after another under the object named Content. Each text is a clone of TextObject
 * parented under this object.
 */
using UnityEngine;
using UnityEngine.UI;

public class CapsuleListTextMaker : MonoBehaviour {
    [SerializeField]
    GameObject TextObject;
    [SerializeField]
    public string nekoName;
    [SerializeField]
    float nekoNameOffsetY;

    [SerializeField,Space(15)]
    public string[] EquipmentNameList;
    [SerializeField]
    int nameTextSize = 20;
    [SerializeField]
    float EquipmentTextLeftX = 100;
    [SerializeField]
    float EquipmentTextRightX = 125;
    [SerializeField]
    float EquipmentTextOffsetY;
    [SerializeField]
    float EquipmentTextDistance = 20;   
    [SerializeField]
    int EquipmentTextSize = 16;

    [SerializeField]
    public MAKER_NEKO_KIND kind;
    public enum MAKER_NEKO_KIND
    {
        TAMANOJOU,
        MIKOGAMI,
        LUSEE,
        TORA,
        MONAKA,
        TITIUE,
        BURURUBERURU,
        HOIPPU,
    }

    [SerializeField]
    GameObject nextMaker;

    int stepNum = 1;

    // Use this for initialization
    void Start () {
        this.MakeNekoNameText(nekoName,new Vector3(0,nekoNameOffsetY,0), nameTextSize, TextAnchor.MiddleCenter);
        this.MakeEquipmentListText();
    }
     
    /// <summary>
    /// Removes only this component; its GameObject and the texts it spawned stay.
    /// </summary>
    void OnDisable()
    {
        Destroy(this);
    }
	/// <summary>
	/// Clones TextObject under this transform and resets its scale to 1 after reparenting; localPos
	/// is relative to this maker.
	/// </summary>
	void MakeNekoNameText(string name,Vector3 localPos,int textSize,TextAnchor ancher)
    {
        GameObject obj = Instantiate(TextObject);
        obj.transform.parent = this.transform;
        RectTransform rt = obj.GetComponent<RectTransform>();
        rt.localScale = new Vector3(1, 1, 1);
        rt.localPosition = localPos;
        Text text = obj.GetComponent<Text>();
        text.text = name;
        text.fontSize = textSize;
        text.alignment = ancher;
    }

    void MakeEquipmentListText()
    {
        float x = 0;
        float y = EquipmentTextOffsetY;
        for (int i=0;i<EquipmentNameList.Length;i++)
        {
            // Even indices go to the left column and odd ones to the right, so entries 0 and 1
            // share a row.
            if(i % 2 == 0)
            {
                x = EquipmentTextLeftX;
            }
            else
            {
                x = EquipmentTextRightX;
            }
            MakeNekoNameText(EquipmentNameList[i], new Vector3(x, y, 0), EquipmentTextSize, TextAnchor.MiddleLeft);
            
            // A row closes after each right-column entry or at the last entry. With three names
            // and spacing D, rows sit at offset and offset-D, and the last row adds 2D more, so
            // the next maker lands at offset-3D.
            if(i % 2 == 1 || i + 1 == EquipmentNameList.Length)
            {
                if(i + 1 == EquipmentNameList.Length)
                {
                    y -= EquipmentTextDistance * 2.0f;
                    if (nextMaker != null)
                    {
                        this.MakeNextMaker(y);
                    }
                    return;
                }
                y -= EquipmentTextDistance;
                stepNum++;
            }
        }
        //着せ替えが無いネコの後にも次のネコを続ける
        if (EquipmentNameList.Length == 0 && nextMaker != null)
        {
            this.MakeNextMaker(y - EquipmentTextDistance * 2.0f);
        }
    }

    void MakeNextMaker(float yPos)
    {
        GameObject obj = Instantiate(nextMaker);
        // Its local y becomes this maker's local y plus yPos, which lines the two up when this
        // maker also sits directly under Content.
        obj.transform.parent = GameObject.Find("Content").transform;
        RectTransform rt = obj.GetComponent<RectTransform>();
        rt.localScale = new Vector3(1, 1, 1);
        MAKER_NEKO_KIND kind = obj.GetComponent<CapsuleListTextMaker>().kind;
        rt.localPosition = new Vector3(0,this.GetComponent<RectTransform>().localPosition.y + yPos,0);
    }
}
