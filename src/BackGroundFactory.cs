/*
 * Sets up the run stage when the scene starts. It picks a random stage seed asset by key from the
 * "stageobject" asset bundle and instantiates one random background from that seed at the world
 * origin. It then hands the same seed to SectionFactory. The two public methods instantiate the
 * bonus or normal start-section prefab at the origin whenever they are called.
 */
using UnityEngine;

public class BackGroundFactory : MonoBehaviour {

    public enum STAGE_KIND
    {
        CITY,   //城市
        BAMBOO, //竹林
        ALL,    //全部
    }

    [SerializeField]
    private STAGE_KIND stageKind; // 選ばれたステージの種類

    [SerializeField]
    private GameObject[] freeRunStageBackGround; // 跑酷的背景

    [SerializeField]
    private GameObject[] bambooStageBackground; // 竹林的背景

    [SerializeField]
    private GameObject bonusStageStartSection; // 奖励关开始的布局

    [SerializeField]
    private GameObject normalStageStartSection; // 普通关开始时的布局

    /// <summary>
    /// 为每个话题保留种子值
    /// 通过抽出这个角色串，匹配那里的种子值，这样使用它.
    /// </summary>
    [SerializeField]
    private string[] _strStageSeedKeys;

	StageSeed _nowStageSeed;//当前话题的种子值

	// Use this for initialization
	void Start ()
    {
        // 選ばれたステージの種類を決める
        DicideStageKind();

        // Must run after DicideStageKind, because MakeBackGrounds reads the _nowStageSeed that
        // DicideStageKind sets.
        MakeBackGrounds();

        // セクションの生成をする人にステージの種子値を伝える
        FindObjectOfType<SectionFactory>().DicideMakeSectionList(_nowStageSeed);
	}

    /// <summary>
    /// 話題的決定
    /// </summary>
    private void DicideStageKind()
    {
        //随机决定话题的种子值
        int rnd = Random.Range(0, _strStageSeedKeys.Length);
        // Random.Range with int bounds excludes the upper bound, so rnd runs from 0 to Length-1;
        // with three keys it is 0, 1 or 2. The key array needs at least one entry.
        _nowStageSeed = (StageSeed)AssetBundleManager.instance.LoadAsset("stageobject", _strStageSeedKeys[rnd]);
    }

    /// <summary>
    /// 生成背景
    /// </summary>
    private void MakeBackGrounds()
    {
        Make(_nowStageSeed._backGroundList);
    }


    /// <summary>
    /// 从数组中随机生成背景
    /// </summary>
    void Make(GameObject[] stageArray)
    {
        // Picks one entry uniformly; a one-element array always yields index 0.
        int rnd = Random.Range(0, stageArray.Length);
        Instantiate(stageArray[rnd], new Vector3(0, 0, 0), Quaternion.identity);
    }

    /// <summary>
    /// 生成背景
    /// </summary>
    /// <param name="backGround">生成する背景</param>
    private void Make(GameObject backGround)
    {
        Instantiate(backGround, new Vector3(0, 0, 0), Quaternion.identity);
    }

    /// <summary>
    /// 生成奬励开始的布局
    /// </summary>
    public void BonusStartCreateSection()
    {
        Instantiate(bonusStageStartSection, new Vector3(0, 0, 0), Quaternion.identity);
        Debug.Log("生成了奖励开始时的布置（地板）");
    }

    /// <summary>
    /// 普通关卡开始时布局生成
    /// </summary>
    public void NormalStartCreateSection()
    {
        Instantiate(normalStageStartSection, new Vector3(0, 0, 0), Quaternion.identity);
        Debug.Log("生成了普通关卡开始时的设置（地板）");
    }
}
