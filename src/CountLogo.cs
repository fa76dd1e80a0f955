/*
 * Drives the 3-2-1 start countdown through animation events: each logo activates the next and
 * plays sounds, and the final logo tells StartCountController the count is over and starts the
 * run. The tutorial state decides which manager starts. Outside the two finished-tutorial states,
 * TutorialRunGameManager is started instead of RunGameManager.
 */
using UnityEngine;

public class CountLogo : MonoBehaviour {

    [SerializeField]
    LOGO_STATE state;
    RunGameManager runGameManager;
    TutorialRunGameManager tutorialRunGameManager;
    public GameObject nextLogo;
    public AudioClip countSe;
    public AudioClip startSe;

    enum LOGO_STATE
    {
        COUNT_3,
        COUNT_2,
        COUNT_1_START
    }

    // Use this for initialization
    void Start () {
        runGameManager = FindObjectOfType<RunGameManager>();
        tutorialRunGameManager = FindObjectOfType<TutorialRunGameManager>();
    }
	
	public void CountDown()
    {
        if (nextLogo == null) return;
        Animator animator =nextLogo.GetComponent<Animator>();
        animator.gameObject.SetActive(true);

    }

    /// <summary>
    /// スクロールをもう一度始める,疾走感を開始する
    /// </summary>
    public void GameStart()
    {
        transform.parent.GetComponent<StartCountController>().FinishCount();
        if (GameManager.instance.tutorialState == GameManager.TUTORIAL_STATE.FREERUN_END || GameManager.instance.tutorialState == GameManager.TUTORIAL_STATE.TUTORIAL_END)
        {
            // A paused game is not started here; in that case PauseEndCheck resumes scrolling
            // instead.
            if (RunGameManager.instance.state != RunGameManager.STATE.PAUSE)
            {
                runGameManager.GameStart();
            }
        }
        else
        {
            tutorialRunGameManager.GameStart();
        }

    }

    public void FinshAnima()
    {
        GetComponent<Animator>().gameObject.SetActive(true);
        // Only the COUNT_2 logo directly starts the next logo's UICount1_Start state.
        if (state == LOGO_STATE.COUNT_2){
            Animator animator = nextLogo.GetComponent<Animator>();
            animator.Play("UICount1_Start");
            
        }
        
    }
    
    public void PlayCountSE(){
		AudioManager.instance.PlaySE("count_down");

	}

    public void PlayStartSE()
    {
        NekoData nekoData = NekoDataManager.Instance.GetNowNekoData();
        // Plays only when the current cat has a sound file name set.
        if (nekoData.MewSoundFile != string.Empty)
        {
            AudioManager.instance.PlaySE(nekoData.MewSoundFile);
        }

    }

    //ポーズじゃないときはキャンバス消してしまうので
    public void PauseEndCheck(){
        if (GameManager.instance.tutorialState == GameManager.TUTORIAL_STATE.FREERUN_END || GameManager.instance.tutorialState == GameManager.TUTORIAL_STATE.TUTORIAL_END)
        {
            if (RunGameManager.instance.state == RunGameManager.STATE.PAUSE)
            {
                RunGameManager.instance.StartScroll();
            }
        }
    }
}
