/*
 * Spawns obstacles and luck items on a random timer, each announced by a warning effect. Update
 * adds up time and steps a small state machine: every checkTime seconds MakeCheck rolls separately
 * for an obstacle and for a luck item, and any success moves to POSITION_DECIDE. On the next frame
 * that state queues ObjectShooter entries with a jittered delay and goes back to MAKE_CHECK.
 * ShootObj counts each queued entry down every frame, shows its warning once when it drops below
 * beepcount, and instantiates it once the delay passes zero.
 */
using System.Collections.Generic;
using UnityEngine;

public class KawarabanMaker : MonoBehaviour
{
    public enum MAKE_STATE
    {
        MAKE_CHECK,
        NUM_DECIDE,
        POSITION_DECIDE,
    }

    /// <summary>
    /// One queued spawn: the prefab, where it appears, the seconds left, and flags that let the
    /// warning and the spawn each happen only once.
    /// </summary>
    public class ObjectShooter
    {
        public GameObject shootobj;
        public Vector3 shootPos;
        public float delayCount;
        public bool isBeep;
        public bool isLuck;
        public bool isFinishShot;
    }

    //生成判定用のタイム
    private float time;
    //生成判定用のタイム
    [SerializeField]
    private float checkTime;
    //瓦版の生成確率
    [SerializeField]
    private float makePercent;
    //スコア・コインが増えるときに増える生成確率
    [SerializeField]
    private float addMakePercent;

    //幸運アイテムの生成確率
    [SerializeField]
    private float luckParcent;

    //生成数の上限
    [SerializeField]
    private float MakeNumLimit;

    //瓦版が出るまでのカウント
    [SerializeField]
    private float delayCount;
    //出る前にビープ音がなるまでのカウント
    [SerializeField]
    private float beepcount;
    //現在のカウント
    private float nowCount;
    //生成数
    private int MakeNum;
    //幸運用判定
    private bool makeLuck;
    //瓦版生成判定
    private bool makeKawara;
    //移動のカウント
    private int moveCount;
    //生成ステート
    private MAKE_STATE state;
    //瓦版をいれる配列
    [SerializeField]
    private GameObject[] kawaraban;
    //幸運アイテムをいれるゲームオブジェ
    [SerializeField]
    private GameObject luckObj;
    //出現の列
    private List<ObjectShooter> shootList;

    private const float KAWARABAN_MAKE_POS_X = 10.0f;
    private const float KAWARABAN_MAKE_DISTANCE = 3.0f;

    // Use this for initialization
    void Start()
    {
        // スキルポイント取得
        NekoParameter nekoParam = EquipmentManager.instance.NekoParam;
        int probabilityShot = (int)nekoParam.GetParamValue(NSkillAndParameter.PARAMETER_LIST.PARAM_KAWARA_PROBABILITY_SHOT);
        //予め設定した確率から確率スキル確率を引く
        if (probabilityShot != 0)
        {
            // Skill points lower the spawn chance, so makePercent 30 with a skill value of 10
            // leaves 20.
            makePercent = makePercent - probabilityShot;
        }

        //各リスト作成
        shootList = new List<ObjectShooter>();
    }

    // Update is called once per frame
    void Update()
    {
        //生成列へ追加する処理
        time = time + Time.deltaTime;

        // NUM_DECIDE has no case, so the maker would idle in it, while time keeps growing in every
        // state.
        switch (state)
        {
            case MAKE_STATE.MAKE_CHECK:
                MakeCheckUpdate();
                break;
            case MAKE_STATE.POSITION_DECIDE:
                PositionDecideUpdate();
                break;
        }
        //生成再生アップデート
        ShootObj();
    }
    /// <summary>
    /// 外部から生成確率を加算する処理
    ///  </summary>
    public void LevelUpAddValue()
    {
        Debug.Log("瓦版制造机升级了");
        // Each call adds addMakePercent again, so the increases accumulate.
        makePercent = makePercent + addMakePercent;
    }

    /// <summary>
    /// 瓦版生成列の削除用
    /// ゲームオーバー時に呼ばれる 
    /// </summary>
    public void ResetShootList()
    {
        shootList.Clear();
    }


    //判定処理
    private bool MakeCheck()
    {
        //結果保存用
        bool isMake = false;
        //生成判定用(確率)
        float percent = Random.Range(1f, 101f);
        // The float roll lies in 1..101, so makePercent 30 passes on rolls up to 30, about 29 in
        // 100 checks.
        if (percent <= makePercent)
        {
            
            makeKawara = true;
            isMake = true;
        }
        // The integer form excludes the upper bound and gives 1..100; with luckParcent 10 only
        // 1..9 pass, which is 9 in 100.
        int luckPercent = Random.Range(1, 101);
        if (luckPercent < luckParcent)
        {
            makeLuck = true;
            // Both rolls can pass in one check, and then a luck item and an obstacle are queued
            // together.
            isMake = true;
        }

        return isMake;
    }
    //生成判定間隔アップデート
    private void MakeCheckUpdate()
    {
        
        //指定した判定間隔が経ったら生成確率チェックステートへ移行する処理
        if (time >= checkTime)
        {
            Debug.Log(checkTime + "秒经过了(进行生成验证)");
            // Reset only when the interval has elapsed, so a failed roll waits a full checkTime
            // before the next one.
            time = 0.0f;
            if (MakeCheck())
            {
                state = MAKE_STATE.POSITION_DECIDE;
            }                    
        }
    }
    //生成位置をデシジョンおよび瓦版を登録する処理
    private void PositionDecideUpdate()
    {
        //初期化
        nowCount = 0;
        if (makeLuck)
        {
            //幸運アイテムの生成
            float shootPosX = KAWARABAN_MAKE_POS_X;
            //生成
            float shootPosY = Random.Range(-2, 3);
            float random = Random.Range(-0.3f, 0.3f);
            float randomDelay = delayCount + random;
            CreateObjectShooter(luckObj, shootPosX, shootPosY, randomDelay, true);
            makeLuck = false;
        }
        if (makeKawara)
        {
            //生成num decide
            //指定した数または、まで
            int shootIndex = Random.Range(0, kawaraban.Length);
            //指定した
            float random = Random.Range(-0.3f, 0.3f);
            // The base delay is shifted by up to 0.3 seconds either way, so spawns are not evenly
            // spaced.
            float randomDelay = delayCount + random;
            // Only indexes 0 and 1 queue anything; any other drawn index leaves this round without
            // an obstacle.
            if (shootIndex == 0)
            {
                float shootPosX = KAWARABAN_MAKE_POS_X;
                // Whole-number heights from -1 to 3.
                float shootPosY = Random.Range(-1, 4);
                CreateObjectShooter(kawaraban[shootIndex], shootPosX, shootPosY, randomDelay);
            }
            else if (shootIndex == 1)
            {
                float shootPosX = KAWARABAN_MAKE_POS_X;
                float shootPosY = Random.Range(0, -5);
                CreateObjectShooter(kawaraban[shootIndex], shootPosX, shootPosY,randomDelay);
            }
            makeKawara = false;

        }
        state = MAKE_STATE.MAKE_CHECK;
    }

    //生成設定（Position　delay　SE)
    private void ShootObj()
    {
        foreach (ObjectShooter shooter in shootList)
        {
            //各カウントを取る
            shooter.delayCount -= Time.deltaTime;
            // isBeep limits the warning to one per entry, even though this condition stays true on
            // every later frame.
            if (shooter.delayCount < beepcount && !shooter.isBeep)
            {
                //生成音をならし、判定フラグをオン
                GameObject warning;
                if (shooter.isLuck)
                {
                    Debug.Log("幸运道具警告");
                    warning = (GameObject)AssetBundleManager.instance.LoadAsset("effect", "LuckEffect");
                }
                else
                {
                    Debug.Log("瓦版警告");
                    warning = (GameObject)AssetBundleManager.instance.LoadAsset("effect", "CoutionEffect");
                }
                Instantiate(warning);
                shooter.isBeep = true;
            }
            if (shooter.delayCount < 0)
            {
                Debug.Log("即将发射");
                Instantiate(shooter.shootobj, shooter.shootPos, Quaternion.identity);
                // The entry is only flagged here, because removing it inside the foreach would
                // break the enumeration.
                shooter.isFinishShot = true;
                //生成したなら判定フラグをオン
            }
        }
        //生成終了してリストから削除筆処理
        if (shootList.Count == 0)
        {
            return;
        }
        // Walks backwards so RemoveAt does not shift the indexes that are still to be visited.
        for (int i = shootList.Count - 1; i >= 0; i--)
        {
            if (shootList[i].isFinishShot)
            {
                shootList.RemoveAt(i);
            }
        }
    }
    //チュートリアルのみこの関数を実行する
    public void TutorialKawarabanMake(int kawarabanNum)
    {
        float shootPosX = KAWARABAN_MAKE_POS_X;
        float shootPosY = -2.2f;
        // Tutorial spawns skip the queue: no delay, no warning and a fixed height of -2.2, and
        // kawarabanNum must be a valid index into kawaraban.
        Instantiate(kawaraban[kawarabanNum], new Vector3(shootPosX, shootPosY, 0), Quaternion.identity);
    }

    //ShooterListに登録するメソッド
    void CreateObjectShooter(GameObject obj,float x,float y,float delay = 0,bool isLuck = false)
    {
        ObjectShooter shooter = new ObjectShooter();
        shooter.shootobj = obj;
        shooter.shootPos = new Vector3(x, y, 0);
        // With the default delay of 0, the entry fires in the first ShootObj pass that subtracts a
        // positive frame time.
        shooter.delayCount = delay;
        shooter.isBeep = false;
        shooter.isLuck = isLuck;
        shooter.isFinishShot = false;

        shootList.Add(shooter);
    }
}
