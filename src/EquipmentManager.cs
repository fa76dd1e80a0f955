/*
 * Keeps one persistent manager that owns the NekoParameter component, which holds the equipped
 * item's stats and skill flags, and drives the equipment screen's animators and text panels.
 * ConvertNekoParamEquipment walks the InterfaceParameter and InterfaceSkill components on an
 * equipment object, so each can write its value or flag into NekoParam. ReloadManager swaps in a
 * fresh NekoParameter, so values written before it are not carried over. The animator and text
 * methods pick their target by EQUIPSTATE, and CreateSubAnimator and DestroySubAnimator add or
 * remove a child named "Sub" beside the "Main" child.
 */
using UnityEngine;
using UnityEngine.UI;

public class EquipmentManager : MonoBehaviour
{
    //--------------------------- CLASS VARIABLE ---------------------------
    //最初だけDontDestoryし、再生中に再度作られることがあれば死ぬように
    private static EquipmentManager _instance = null;

    /// <summary>
    /// Selects which target a call affects: the current item, the candidate item, or the gallery
    /// view.
    /// </summary>
    public enum EQUIPSTATE
    {
        EQUIP_NOW,      //現在適用
        EQUIP_AFTER,    //替えた後の装備
        EQUIP_GALLERY,  //ギャラリー
    }
    //--------------------------- INSTANCE VARIABLE ---------------------------
    private NekoParameter nekoParam;
    private int _decideNekoNum;

    [SerializeField] private GameObject nowAnim;
    [SerializeField] private GameObject afterAnim;
    [SerializeField] public GameObject galleryAnim;

    [SerializeField] private Text nowEquipText;
    [SerializeField] private Text afterEquipText;

    private Transform buttonTransform;
    //--------------------------- PROPATTY ----------------------------------
    public static EquipmentManager instance
    {
        get
        {
            return _instance;
        }
    }
    public NekoParameter NekoParam                  //プロパティ(クラス変数)
    {
        get { return nekoParam; }
        set { nekoParam = value; }
    }
    public int decideNekoNum
    {
        get { return _decideNekoNum; }
        set { this._decideNekoNum = value; }
    }
    public Transform ButtonTransform
    {
        get { return buttonTransform; }
        set { buttonTransform = value; }
    }
    //--------------------------- INSTANCE FUNCTION ---------------------------
    //  新規追加
    private void Awake()
    {
        // The first manager to wake keeps itself across scene loads, and every later copy is
        // destroyed so only one remains.
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(this.gameObject);
            InitializeNekoParam();
            nekoParam = this.gameObject.AddComponent<NekoParameter>();
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    public void InitializeNekoParam()
    {
        //コンポーネントは new で作れないので付け直す
        Destroy(nekoParam);
        // Destroy is deferred to the end of the frame, so the old and new components briefly
        // coexist, but the field already points to the new one.
        nekoParam = this.gameObject.AddComponent<NekoParameter>();
    }
    public void ReloadManager()
    {
        InitializeNekoParam();
    }

    /// <summary>
    /// Applies one equipment object's effects: each parameter component writes its value first,
    /// then each skill component turns its flag on.
    /// </summary>
    public void ConvertNekoParamEquipment(GameObject obj)
    {
        CustomNekoParameter(obj);
        CustomNekoSkill(obj);
    }

    //--------------------------- EQUIPMENTSCENE ---------------------------
    private void CustomNekoParameter(GameObject obj)
    {
        EquipmentData data = obj.GetComponent<EquipmentData>();
        Debug.Log("这件衣服的级别:" + data.Count);
        // GetComponents with the interface type returns every component that implements it, so one
        // item can carry several effects. Each AddParamater reads the level through the player's
        // equipKey, not from this object, so the EquipmentData above is only used for the log.
        Component[] parameters = obj.GetComponents(typeof(InterfaceParameter));
        foreach (InterfaceParameter param in parameters)
        {
            param.AddParamater();
        }
    }
    private void CustomNekoSkill(GameObject obj)
    {
        Component[] skills = obj.GetComponents(typeof(InterfaceSkill));
        foreach (InterfaceSkill skill in skills)
        {
            skill.SetSkillFlagOn();
        }
    }

    /// <summary>
    /// Fills the NOW or AFTER animator parent. It enables the children, sets the first active child
    /// Animator's controller from src, then adds or reuses a Sub node when src has a sub
    /// controller.
    /// </summary>
    public void SetAnimator(EQUIPSTATE state, EquipmentData src)
    {
        GameObject parentObj = null;
        Animator modeAnimator = null;
        switch (state)
        {
            case EQUIPSTATE.EQUIP_NOW:
                parentObj = nowAnim;
                break;
            case EQUIPSTATE.EQUIP_AFTER:
                parentObj = afterAnim;
                break;
        }
        // Children are activated before the lookup because GetComponentInChildren skips inactive
        // objects by default.
        SetActiveAnimator(state, true);
        modeAnimator = parentObj.GetComponentInChildren<Animator>();
        modeAnimator.runtimeAnimatorController = src.GetAnimatorRun();
        //さらに子供をインスタンス化
        CreateSubAnimator(parentObj, src);
    }
    public void SetGalleryAnimator(EQUIPSTATE state, EquipmentData src)
    {
        SetActiveAnimator(state, true);
        Animator galleryAnimators = galleryAnim.GetComponentInChildren<Animator>();
        // The LU_AND_CY id uses a separate twin controller, and every other id uses the normal run
        // controller.
        if (src.Id == NekoData.NekoId.ID_LU_AND_CY)
            galleryAnimators.runtimeAnimatorController = src.GetAnimatorRunTwin();
        else
            galleryAnimators.runtimeAnimatorController = src.GetAnimatorRun();
    }

    public void CreateSubAnimator(GameObject obj, EquipmentData src)
    {
        AnimatorOverrideController tempSubAnimator = src.GetAnimatorRunSub();
        // Items without a sub controller leave the parent unchanged.
        if (tempSubAnimator == null) return;

        Vector3 pos = obj.transform.position;
        Transform nodeMain = obj.transform.Find("Main");
        Transform nodeSub = obj.transform.Find("Sub");
        // With no Sub node yet, Main is cloned and renamed "Sub" so that later Find calls and
        // DestroySubAnimator can locate it. The clone also gets sorting order 0.
        if (nodeSub == null)
        {
            pos = new Vector3(0.0f, 0.0f, 0.0f);
            GameObject mainGameObject = Instantiate(nodeMain.gameObject, pos, Quaternion.identity);
            mainGameObject.name = "Sub";
            mainGameObject.transform.localScale = obj.transform.lossyScale;
            mainGameObject.GetComponent<SpriteRenderer>().sortingOrder = 0;
            // Assigning parent keeps the world transform, so the clone stays at the world origin
            // with the parent's world scale.
            mainGameObject.transform.parent = obj.transform;
            Animator mainSubAnimator = mainGameObject.GetComponent<Animator>();
            mainSubAnimator.runtimeAnimatorController = src.GetAnimatorRunSub();
            mainGameObject.SetActive(true);
        }
        else
        {
            // An existing Sub node is reused: only its controller is swapped and it is
            // reactivated.
            Animator nodeSubAnimator = nodeSub.GetComponent<Animator>();
            nodeSubAnimator.runtimeAnimatorController = src.GetAnimatorRunSub();
            nodeSub.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Removes the Sub nodes under both the NOW and AFTER parents, and returns early if either
    /// serialized parent is missing.
    /// </summary>
    public void DestroySubAnimator()
    {
        if (nowAnim == null) return;
        if (afterAnim == null) return;

        Transform nodeNowSub = nowAnim.transform.Find("Sub");
        Transform nodeAfterSub = afterAnim.transform.Find("Sub");
        if (nodeNowSub != null)
        {
            // Destroy is deferred to the end of the frame, so a Find for "Sub" in the same frame
            // can still return this node.
            Destroy(nodeNowSub.gameObject);
        }
        if (nodeAfterSub != null)
        {
            Destroy(nodeAfterSub.gameObject);
        }
    }

    /// <summary>
    /// Toggles only the direct children of the chosen parent, and grandchildren keep their own
    /// active flags.
    /// </summary>
    public void SetActiveAnimator(EQUIPSTATE state, bool active)
    {
        GameObject parentObj = null;
        switch (state)
        {
            case EQUIPSTATE.EQUIP_NOW:
                parentObj = nowAnim;
                break;
            case EQUIPSTATE.EQUIP_AFTER:
                parentObj = afterAnim;
                break;
            case EQUIPSTATE.EQUIP_GALLERY:
                parentObj = galleryAnim;
                break;
        }
        for (int i = 0; i < parentObj.transform.childCount; ++i)
        {
            Transform childObj = parentObj.transform.GetChild(i);
            childObj.gameObject.SetActive(active);
        }
    }

    /// <summary>
    /// Rebuilds the NOW or AFTER text for the item found by key. It writes a level line, then one
    /// "能力：" line per parameter string and per skill name.
    /// </summary>
    public void SetEquipText(EQUIPSTATE state, string key)
    {
        Text text = null;
        EquipmentData equipData = EquipmentDataManager.Instance.GetEquipmentData(key);
        Component[] equipParams = EquipmentDataManager.Instance.GetEquipmentParamater(key);
        Component[] equipSkills = EquipmentDataManager.Instance.GetEquipmentSkill(key);

        switch (state)
        {
            case EQUIPSTATE.EQUIP_NOW:
                text = nowEquipText;
                break;
            case EQUIPSTATE.EQUIP_AFTER:
                text = afterEquipText;
                break;
        }

        //装備名と個数
        text.text = string.Empty;
        // Key "000" gets no level line. The cap comes from maxPossessionNum, indexed by the
        // rarity's integer value.
        if (equipData.LocalKey != "000")
        {
            int max = EquipmentDataManager.Instance.maxPossessionNum[(int)equipData.rarity];
            // For example, Count 2 with a cap of 5 shows "等级: 2 /5".
            text.text = "等级: " + equipData.Count.ToString() + " /" + max + "\r\n";
        }
        //能力
        foreach (InterfaceParameter param in equipParams)
        {
            // Passing the key makes each parameter compute its value at this item's level rather
            // than the equipped item's level.
            text.text += "能力： " + param.GetParamString(key);
            text.text += "\r\n";
        }
        foreach (InterfaceSkill skill in equipSkills)
        {
            text.text += "能力： " + skill.GetSkillName();
            text.text += "\r\n";
        }

        SetActiveEquipText(state, true);
    }

    public void SetActiveEquipText(EQUIPSTATE state, bool active)
    {
        GameObject parent = null;
        switch (state)
        {
            case EQUIPSTATE.EQUIP_NOW:
                parent = nowEquipText.gameObject;
                break;
            case EQUIPSTATE.EQUIP_AFTER:
                break;
        }
    }

    //ギャラリーから装備を見るときのアニメーションの切り替え
    public void NekoEquipmentAnimatorUpdate(EquipmentManager.EQUIPSTATE mode)
    {
        // Always uses the currently equipped item's key, so the gallery animator shows what is
        // equipped.
        string key = PlayerDataManager.Instance.equipKey;
        EquipmentData equipData = EquipmentDataManager.Instance.GetEquipmentData(key);
        instance.SetGalleryAnimator(mode, equipData);
    }
}
