/*
 * An asset that bundles a stage's background, start sections and section scene-name lists;
 * SectionFactory.DicideMakeSectionList copies its normal and hard lists into the factory.
 */
using UnityEngine;

// ステージプレハブを管理する、シードになるprefab
// このprefabを呼ぶことでセクション遷移時何が生成されているかわかる
public class StageSeed : ScriptableObject
{
    [SerializeField]
    public GameObject _backGroundList;
    [SerializeField]
    public GameObject _bonusStageStartSection;
    [SerializeField]
    public GameObject _normalStageStartSection;

    [SerializeField]
    public string[] _normalSectionList;
    [SerializeField]
    public string[] _hardSectionList;
    [SerializeField]
    public string[] _rainbowFishsectionList;
}
