using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ランの記録: 走った距離, 取った魚 (コンボ付き), ジャンプと群れのボーナス, 点数.
/// リザルトまで残り, リザルトが消す.
/// </summary>
public class ScoreManager : MonoBehaviour
{
    public static ScoreManager instance { get; private set; }

    //魚 1 匹の点数と, コンボ 1 つで増える割合
    const int FISH_SCORE = 10;
    const float COMBO_RATE = 0.1f;
    //ジャンプ 1 回ごとに増えるボーナス
    const int JUMP_BONUS_ADD = 10;
    //群れを全部取ったボーナス
    const int GROUP_BONUS = 100;
    //スピードアップ 1 回で増える点数の割合
    const float SPEED_LEVEL_RATE = 0.5f;
    //スピード 1 で 1 秒に進む距離 (m)
    const float DISTANCE_RATE = 10f;
    //到達距離を知らせる間隔 (m)
    const int ARRIVE_DISTANCE = 500;

    public float distance { get; private set; }
    public long score { get; private set; }
    //取った魚の数
    public int BlueFishGetNum { get; private set; }

    int combo;
    int jumpBonus;
    int speedLevel;
    int nextArriveDistance = ARRIVE_DISTANCE;

    [SerializeField] Text distanceText;
    [SerializeField] Text fishText;
    [SerializeField] Text scoreText;
    [SerializeField] GameObject jumpScoreEffect;
    [SerializeField] GameObject arriveDistanceEffect;
    [SerializeField] GameObject groupBonusEffect;
    [SerializeField] PerFectBonusMaker perFectBonusMaker;

    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(instance.gameObject);
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    void Update()
    {
        //距離はプレイ中のスピードで伸びる
        if (RunGameManager.instance == null || RunGameManager.instance.state != RunGameManager.STATE.PLAY)
        {
            return;
        }
        distance += RunGameManager.instance.stageManager.nowSpeed * Time.deltaTime * DISTANCE_RATE;
        if (distance >= nextArriveDistance)
        {
            GameObject effect = Instantiate(arriveDistanceEffect);
            effect.GetComponentInChildren<ArriveDistanceEffect>().CreateEffect(nextArriveDistance);
            nextArriveDistance += ARRIVE_DISTANCE;
        }
        distanceText.text = (int)distance + "m";
        scoreText.text = score.ToString();
    }

    //魚を取った: コンボとスピードの割合で点数が増える
    public void AddGetFishNum(int num)
    {
        BlueFishGetNum += num;
        combo++;
        score += (long)(FISH_SCORE * num * (1f + combo * COMBO_RATE) * (1f + speedLevel * SPEED_LEVEL_RATE));
        FishTextUpdate();
    }

    //魚を取り逃した
    public void ResetGetFishCombo()
    {
        combo = 0;
    }

    //ジャンプするほどボーナスが増える (服の上限まで)
    public void AddJumpBonus(Vector3 pos)
    {
        float limit = EquipmentManager.instance.NekoParam.GetParamValue(NSkillAndParameter.PARAMETER_LIST.PARAM_JUMP_BONUS_LIMIT);
        jumpBonus += JUMP_BONUS_ADD;
        if (jumpBonus > limit)
        {
            jumpBonus = (int)limit;
        }
        score += jumpBonus;
        GameObject effect = Instantiate(jumpScoreEffect, pos, Quaternion.identity);
        effect.GetComponentInChildren<JumpScoreEffect>().CreateEffect(jumpBonus);
    }

    //群れの魚を全部取った (服のパーフェクトボーナスの割合)
    public void AddAllGetFishGroupBonus()
    {
        float percent = EquipmentManager.instance.NekoParam.GetParamValue(NSkillAndParameter.PARAMETER_LIST.PARAM_EX_PERFECT_BONUS);
        int bonus = (int)(GROUP_BONUS * (percent != 0 ? percent / 100f : 1f));
        score += bonus;
        groupBonusEffect.SetActive(false);
        groupBonusEffect.SetActive(true);
        perFectBonusMaker.MakeNumberObject(bonus);
    }

    public void SpeedUpRateLevelUp()
    {
        speedLevel++;
    }

    public void FishTextUpdate()
    {
        fishText.text = BlueFishGetNum.ToString();
    }

    //持ち帰る魚の数 (服の魚アップの割合)
    public long GetFishLastScore()
    {
        float percent = EquipmentManager.instance.NekoParam.GetParamValue(NSkillAndParameter.PARAMETER_LIST.PARAM_FISH_UP);
        return (long)(BlueFishGetNum * (percent != 0 ? percent / 100f : 1f));
    }

    //魚の点数
    public int GetFishBonus(int fishNum)
    {
        return fishNum * FISH_SCORE;
    }

    //距離のボーナス点 (距離の percent %)
    public int GetScoreBonus(int distance, float percent)
    {
        return (int)(distance * percent / 100f);
    }
}
