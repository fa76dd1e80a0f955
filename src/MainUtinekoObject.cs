/*
 * Drives the cat on the home screen. Each time the object is enabled it picks sleep or sit at
 * random, moves on to the next stocked cat, and builds one sprite frame list per part plus one for
 * the current outfit, all for that pose. SetSprite copies one frame index from each list onto the
 * matching Image layer. A tap plays the cat's voice and fires the React trigger, and the hukidashi
 * methods show a random hukidashi sprite while turning the EventSystem off and back on.
 */
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class MainUtinekoObject : MainNekoObjectBase, IUtinekoAnimation
{
    private NMainUtinekoObject.STATE _state;
    [SerializeField] private Vector2 _hukidashiPos;
    [SerializeField] private Color hukidashiColor;
    [SerializeField] private GameObject _kageObject;

    
    private Animator _anim;
    private UtinekoData utinekoData;
    /// <summary>
    /// Layer i shows list i, with part lists first and the outfit list last, so there must be no
    /// more lists than images.
    /// </summary>
    [SerializeField] private Image[] _imageLayerObj = new Image[5];
    [SerializeField] private UtinekoPartsData[] _parts = new UtinekoPartsData[5];
    private AnimationSpriteList _animationSpriteList = new AnimationSpriteList();
    private int _referenceUtinekoNo;

    private void Awake()
    {
        base.anim = GetComponent<Animator>();
        _animationSpriteList._SpriteList = new List<List<Sprite>>();
        _referenceUtinekoNo = PlayerDataManager.Instance.selectUtinekoNo;
    }

    private void OnEnable()
    {
        // With no cats stocked, the object and its shadow are hidden and nothing is loaded, which
        // also keeps LoadUseSprite from taking a modulo by zero.
        if (UtinekoManager.Instance.UtinekoStockCount == 0)
        {
            gameObject.SetActive(false);
            _kageObject.SetActive(false); 
            return;
        }
        // Lists from the previous enable are cleared so the new lists start again at layer 0. The
        // pose is set before loading because every loader branches on _state.
        _animationSpriteList._SpriteList.Clear();
        SetAnimState();
        LoadUseSprite();
    }

    private void LoadMainUtinekoSprite(UtinekoData uData, EquipmentData eData)
    {
        for (int i = 0; i < uData._parts.Count; i++)
        {
            this.LoadMainUtinekoAPartSprite(uData._parts[i]);
        }
        this.LoadMainUtinekoEquipSprite(eData);
    }

    /// <summary>
    /// それぞれのパーツを取得する関数
    /// </summary>
    /// <param name="data"></param>
    private void LoadMainUtinekoAPartSprite(UtinekoPartsData data)
    {
        if (this._state == NMainUtinekoObject.STATE.SLEEP)
        {
            List<Sprite> list = new List<Sprite>();
            // Each part adds one list holding one sprite per frame, loaded from the part's asset
            // bundle.
            for (int i = 0; i < data.SleepAnimationSpriteMax; i++)
            {
                Sprite spriteAsset = UtinekoDataManager.Instance.GetSpriteAsset(data.LoadAssetBundleName,data.GetStrSleepSprite(i)) ;

                list.Add(spriteAsset);              
                
            }
            
            this._animationSpriteList._SpriteList.Add(list);
        }

        if (this._state == NMainUtinekoObject.STATE.SIT)
        {
                List<Sprite> list = new List<Sprite>();
                for (int i = 0; i < data.SitAnimationSpriteMax; i++)
                {
                Sprite spriteAsset = UtinekoDataManager.Instance.GetSpriteAsset(data.LoadAssetBundleName, data.GetStrSitSprite(i));
                list.Add (spriteAsset);
                }
                this._animationSpriteList._SpriteList.Add(list);
         }
    }
    /// <summary>
    /// 服のSpriteの更新（Main画面版）
    /// </summary>
    private void LoadMainUtinekoEquipSprite(EquipmentData data)
    {
        if (this._state == NMainUtinekoObject.STATE.SLEEP)
        {
            List<Sprite> list = new List<Sprite>();
            for (int i = 0; i < data.SleepAnimationSpriteMax; i++)
            {
                // Outfit frames come straight from the EquipmentData rather than through an asset
                // bundle lookup.
                Sprite spriteAsset = data.GetStrSleepSprite(i);

                list.Add(spriteAsset);

            }

            this._animationSpriteList._SpriteList.Add(list);
        }

        if (this._state == NMainUtinekoObject.STATE.SIT)
        {
            List<Sprite> list = new List<Sprite>();
            for (int i = 0; i < data.SitAnimationSpriteMax; i++)
            {
                Sprite spriteAsset = data.GetStrSitSprite(i);
                list.Add(spriteAsset);
            }
            this._animationSpriteList._SpriteList.Add(list);
        }
    }

    private void Start()
    {
        
    }

    /// <summary>
    ///　吹き出しオブジェクト削除
    /// </summary>
    public void CleanUpHukidashiObject()
    {
        hukidashi.SetActive(false);
        // EventSystemを起動
        EventSystem cuurentEvent = GameObject.FindObjectOfType<EventSystem>();
        cuurentEvent.enabled = true;
    }

    public void CreateHukidashiObject()
    {
        // Integer Random.Range excludes its maximum, so any hukidashiImage index can be picked and
        // none past the end.
        int id = Random.Range(0, hukidashiImage.Length);
        var img = hukidashi.GetComponent<Image>();
        // EventSystemを切る
        EventSystem currentEvent = EventSystem.current;
        // Input stays off while the hukidashi is showing and is turned back on only in
        // CleanUpHukidashiObject.
        currentEvent.enabled = false;
        SetHukidashiPosition(hukidashi, _hukidashiPos); 
        img.sprite = hukidashiImage[id];
        SetHukidashiColor(img, hukidashiColor);              
        hukidashi.SetActive(true);
    }

    /// <summary>
    /// 吹き出し色をセットする
    /// </summary>
    private void SetHukidashiColor(Image img, Color color)
    {
        img.color = color;
    }
    /// <summary>
    /// 吹き出しポジションをセットする
    /// </summary>
    private void SetHukidashiPosition(GameObject obj, Vector2 pos)
    {
        obj.transform.localPosition = pos;
    }

    public override void SetAnimState()
    {
        // Integer Random.Range gives 0 to 9, so 0–4 selects SLEEP and 5–9 selects SIT, an even
        // split.
        int _random = Random.Range(0, 10);
        if (_random < 5)
        {
            this._state = NMainUtinekoObject.STATE.SLEEP;
            this.anim.SetBool("StateSleep", true);
            this.anim.SetBool("StateSit", false);

            Debug.Log("MainねこはSleepモードです。");            
            bool _sleep = this.anim.GetBool("StateSleep");
            bool _sit = this.anim.GetBool("StateSit");
        }

        if (_random >= 5)
        {
            this._state = NMainUtinekoObject.STATE.SIT;
            this.anim.SetBool("StateSleep", false);
            this.anim.SetBool("StateSit", true);            
            bool _sleep = this.anim.GetBool("StateSleep"); 
            bool _sit = this.anim.GetBool("StateSit");
            Debug.Log("MainねこはSitモードです。");
                
        }
        
    }

    public override void PushNeko()
    {
        this.PlayNekoSe();
        this.anim.SetTrigger("React");
    }

    public void LoadUseSprite() 
    {
        // The number is advanced before loading and wraps around the stock. For example, with
        // selection 2 and three cats, it goes to 3 and then 3 % 3 = 0, so cat 0 is shown.
        _referenceUtinekoNo++;
        _referenceUtinekoNo = _referenceUtinekoNo % UtinekoManager.Instance.UtinekoStockCount;
        utinekoData = UtinekoManager.Instance.GetUtinekoData(_referenceUtinekoNo);

        // The outfit is looked up with the same number, so the parts and the outfit belong to the
        // same cat.
        EquipmentData eData = EquipmentDataManager.Instance.GetNowUtinekoEquipmentData(_referenceUtinekoNo);
        this.LoadMainUtinekoSprite(utinekoData,eData);
    }


    /// <summary>
    /// アニメーションにSpriteをセットする
    /// </summary>
    /// <param name="index"></param>
    public void SetSprite(int index)
    {
        // index must be below the length of every non-empty list, because each layer reads that
        // same frame position.
        for (int i = 0; i < _animationSpriteList._SpriteList.Count; i++)
        {
            List<Sprite> _spriteList = _animationSpriteList._SpriteList[i];
            // An empty list or a missing frame makes that layer fully transparent, so the previous
            // sprite is hidden rather than shown.
            if (_spriteList.Count == 0 || _spriteList[index] == null)
            {
                _imageLayerObj[i].color = new Color(0, 0, 0, 0);
            }
            else
            {
                _imageLayerObj[i].sprite = _spriteList[index];
                _imageLayerObj[i].color = Color.white;
            }
        }
    }

    public override void PlayNekoSe()
    {
        // A cat without a voice file stays silent. utinekoData is set only in LoadUseSprite, so a
        // load must happen before this runs.
        if(utinekoData._mewSoundFile != string.Empty)
        {
            UtinekoVoiceData voiceData = UtinekoDataManager.Instance.GetUtinekoVoiceData(utinekoData._mewSoundFile);
            AudioManager.instance.PlaySE(voiceData.VoiceName, false);
        }
    }
 }
