/*
 * Keeps one persistent FishManager that holds the fish count, loads it from SaveManager in Awake
 * and writes it back on each change. A later duplicate destroys its own GameObject, so Instance
 * stays the first one created.
 */
using UnityEngine;

public class FishManager : MonoBehaviour
{

    public static FishManager Instance
    {
        get
        {
            return instance;
        }
    }

    private static FishManager instance = null;

    public int fishCount { get; private set; }

    private const string FISH_COUNT_KEY = "fish";
    public static string FISH_KEY { get { return FISH_COUNT_KEY; } }
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
            fishCount = SaveManager.Instance.GetInt(FISH_KEY, 999999999, false);
            Debug.Log("鱼" + fishCount + "个 持有");
         
        }
        else
        {
            // すでにインスタンスが登録されているため、自身を破棄
            Destroy(gameObject);
        }
    }

    public void AddFish(int addValue)
    {
        Debug.Log("鱼" + addValue + "增加");
        fishCount += addValue;
        // A negative addValue spends fish, and the total is clamped at zero: 5 plus -8 stores 0.
        // The new value is then saved straight away.
        fishCount = fishCount < 0 ? 0 : fishCount;
        SaveManager.Instance.SetInt(FISH_KEY, fishCount, false);
        SaveManager.Instance.Save();
    }

    public bool isFishEnough(int cost)
    {
        // Equal counts pass, so a cost of 10 with 10 fish held returns true.
        if (cost <= fishCount)
        {
            return true;
        }

        return false;

    }

}
