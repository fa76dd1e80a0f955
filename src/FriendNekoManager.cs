/*
 * A single instance survives scene loads, and a later copy destroys itself in Awake.
 * CheckComingFriendNeko rolls against _comingPercent. On success it picks a random cat from those
 * released, usable and different from the player's current cat, and stores it. GetFriendNeko
 * returns the stored cat's standard sprite, so it depends on a successful check having run first.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// メイン画面に遊びに来る友達ネコを決める. シーンをまたいで破棄されない.
/// </summary>
public class FriendNekoManager : MonoBehaviour
{
    public static FriendNekoManager instance { get; private set; }

    //友達ネコが来る確率 (%)
    [SerializeField] private int _comingPercent = 30;

    //来ている友達ネコ
    private NekoData.NekoId _friendNekoId;

    void Awake()
    {
        if (instance != null)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    //友達ネコが来るかを決める. 来るならそのネコを覚えておく
    public bool CheckComingFriendNeko()
    {
        // The roll is 0..99. With 30, rolls 0 to 29 pass, a 30% chance. A setting of 0 never
        // passes and 100 always does.
        if (Random.Range(0, 100) >= _comingPercent)
        {
            return false;
        }

        //解放済みで, 選択中のネコ以外が候補
        List<NekoData.NekoId> candidates = new List<NekoData.NekoId>();
        foreach (NekoData.NekoId id in NekoDataManager.Instance.GetReleaseNekoList())
        {
            if (id != PlayerDataManager.Instance.nekoId && NekoDataManager.Instance.GetNekoData(id).CanUse)
            {
                candidates.Add(id);
            }
        }
        // If no candidate remains, no cat comes even when the roll passes, and the stored cat
        // stays unchanged.
        if (candidates.Count == 0)
        {
            return false;
        }

        _friendNekoId = candidates[Random.Range(0, candidates.Count)];
        return true;
    }

    //来ている友達ネコのスプライト
    public Sprite GetFriendNeko()
    {
        return NekoDataManager.Instance.GetNekoData(_friendNekoId).GetStandardSprite();
    }
}
