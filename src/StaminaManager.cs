using System;
using UnityEngine;

/// <summary>
/// ハート (出走に使うスタミナ) の数. 上限の 5 個までは時間で 1 個ずつ回復し, プレゼントや交換では
/// 上限を超えて持てる. 数と次に回復する時刻は保存する. シーンをまたいで破棄されない.
/// </summary>
public class StaminaManager : MonoBehaviour
{
    private const string STAMINA_COUNT_KEY = "StaminaCount";
    private const string RECOVER_TIME_KEY = "StaminaRecoverTime";
    //時間で回復する上限
    public const int STAMINA_MAX = 5;

    public static StaminaManager instance { get; private set; }

    //1 個回復するのにかかる秒数
    [SerializeField] private float _recoverSeconds = 600f;

    public int staminaCount { get; private set; }
    //次に 1 個回復する時刻
    public DateTime recoverTime { get; private set; }

    void Awake()
    {
        if (instance != null)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);

        staminaCount = SaveManager.Instance.GetInt(STAMINA_COUNT_KEY, STAMINA_MAX, false);
        long ticks;
        if (long.TryParse(SaveManager.Instance.GetString(RECOVER_TIME_KEY, string.Empty, false), out ticks))
        {
            recoverTime = new DateTime(ticks);
        }
        else
        {
            recoverTime = DateTime.Now.AddSeconds(_recoverSeconds);
        }
        Recover();
    }

    void Update()
    {
        Recover();
    }

    //回復の時刻を過ぎた分だけ回復する
    private void Recover()
    {
        if (staminaCount >= STAMINA_MAX || DateTime.Now < recoverTime)
        {
            return;
        }
        while (staminaCount < STAMINA_MAX && recoverTime <= DateTime.Now)
        {
            staminaCount++;
            recoverTime = recoverTime.AddSeconds(_recoverSeconds);
        }
        Save();
    }

    public void AddStamina(int addValue)
    {
        bool wasFull = staminaCount >= STAMINA_MAX;
        staminaCount += addValue;
        staminaCount = staminaCount < 0 ? 0 : staminaCount;
        //上限から減ったときは, そこから回復の時間を数える
        if (wasFull && staminaCount < STAMINA_MAX)
        {
            recoverTime = DateTime.Now.AddSeconds(_recoverSeconds);
        }
        Save();
    }

    private void Save()
    {
        SaveManager.Instance.SetInt(STAMINA_COUNT_KEY, staminaCount, false);
        SaveManager.Instance.SetString(RECOVER_TIME_KEY, recoverTime.Ticks.ToString(), false);
        SaveManager.Instance.Save();
        //ハートの絵は数が変わったときに合わせる
        StaminaGauge gauge = FindObjectOfType<StaminaGauge>();
        if (gauge != null)
        {
            gauge.CheckStamina();
        }
    }
}
