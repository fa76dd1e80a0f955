/*
 * A mission version of the factory that loads its normal section list in a fixed order, indexed by
 * the finished-section count, and reports the list length to RunGameManager as the stage's section
 * total.
 */
using UnityEngine;

public class SectionFactoryMission : SectionFactory
{
    // Use this for initialization
    protected override void Start ()
    {
        stageManager = FindObjectOfType<StageManager>();

        // 読み込むステージのセクション数を設定
        RunGameManager.instance.StageSectionMax = sectionNameList.Length;
    }

    // 新たに作られたセクションによって作成されるセクションのランダム化
    protected override void MakeSection()
    {
        int count = stageManager.sectionEndNum;

        Debug.Log("关卡" + sectionNameList[count] + "将读取");

        GameManager.instance.LoadSceneAddAsync(sectionNameList[count]);
    }
}
