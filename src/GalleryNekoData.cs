/*
 * Holds per-cat profile strings and per-cat illustration arrays set in the inspector. Profiles are
 * indexed by the numeric value of the cat id. GetNowNekoSprite picks the cat's sprite array and
 * indexes it with GetSpriteArrayNum, which maps an equipment id to a slot.
 */
using UnityEngine;
using UnityEngine.UI;

//所持済みのすべての猫装備を取得する
public class GalleryNekoData : MonoBehaviour {

    [SerializeField]
    [Multiline(2)]
    private string[] nekoProfile;
    [SerializeField]
    private string[] nekoSourceProfile;

    [SerializeField]
    [Space(15)]
    private Sprite[] tamanojouSprite;
    [SerializeField]
    private Sprite[] mikogamiSprite;
    [SerializeField]
    private Sprite[] luSeeSprite;
    [SerializeField]
    private Sprite[] seeSprite;
    [SerializeField]
    private Sprite[] toraSprite;
    [SerializeField]
    private Sprite[] monakaSprite;

    //猫のプロフィールを返します
    public string GetNekoProfile(NekoData.NekoId id)
    {
        // Indexes by the enum's numeric value, so the inspector array must follow enum order; an
        // id past its length throws IndexOutOfRangeException.
        return nekoProfile[(int)id];
    }
    //猫のプロフィールを返します
    public string GetNekoSourceProfile(NekoData.NekoId id)
    {
        return nekoSourceProfile[(int)id];
    }

    //今の猫のイラストを返すだけ
    public Sprite GetNowNekoSprite(NekoData.NekoId nekoID,int equipID)
    {
        Sprite [] nekoSprite = null;

        switch(nekoID)
        {
            case NekoData.NekoId.ID_TAMANOJOU:
                nekoSprite = tamanojouSprite;
                break;
            case NekoData.NekoId.ID_MIKOGAMI:
                nekoSprite = mikogamiSprite;
                break;
            case NekoData.NekoId.ID_LU_AND_CY:
                nekoSprite = luSeeSprite;
                break;
            case NekoData.NekoId.ID_TORA:
                nekoSprite = toraSprite;
                break;
            case NekoData.NekoId.ID_MONAKA:
                nekoSprite = monakaSprite;
                break;
        }
        return nekoSprite[GetSpriteArrayNum(equipID)];
    }

    //スプライトの配列の番号を返す
    public int GetSpriteArrayNum(int equipID)
    {
        int num = 0;
        // Equipment ids come in hundreds, two per group: e.g. 202 maps to slot 4 and 401 to slot
        // 7. Id 0 and any unlisted id map to slot 0.
        switch(equipID)
        {
            case 0: //猫の背景
                num = 0;
                break;
            case 101:
                num = 1;
                break;
            case 102:
                num = 2;
                break;
            case 201:
                num = 3;
                break;
            case 202:
                num = 4;
                break;
            case 301:
                num = 5;
                break;
            case 302:
                num = 6;
                break;
            case 401: //マタタビスプレー
                num = 7;
                break;
        }
        return num;

    }
}
