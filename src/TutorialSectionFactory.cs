/*
 * Picks and loads the next tutorial stage section. TutorialRunGameManager writes factoryState as
 * the player advances, and whenever MakeSection runs, that mode selects an index into
 * sectionNameList whose scene is then loaded additively.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TutorialSectionFactory : SectionFactory
{
    public enum TUTORIAL_SECTION_MODE
    {
        FIRST,
        GET_FISH_TUTORAL,
        END_GET_FISH_TUTORIAL,
        JUMP_OKE_TUTORIAL,
        END_JUMP_OKE_TUTORIAL,
        JUMP_KAWARABAN_TUTORIAL,
        END_JUMP_KAWARABAN,
        JUMP_WATER_TUTORIAL,
        END_JUMP_WATER,
    }

    public TUTORIAL_SECTION_MODE factoryState;
    int SectionPlusNum = 0;

    // Use this for initialization
    protected override void Start()
    {
        // Tells the run manager how many sections are listed.
        stageManager = FindObjectOfType<StageManager>();
        TutorialRunGameManager.instance.StageSectionMax = sectionNameList.Length;
    }

   

    //次のセクションのナンバーを返す
    private int NextSectionDicide()
    {
        // Each mode maps to its declaration order, so JUMP_WATER_TUTORIAL gives 7 and
        // sectionNameList needs at least nine names; 0 is the fallback.
        int dicideNum = 0;

        switch (factoryState)
        {
            case TUTORIAL_SECTION_MODE.FIRST:
                dicideNum = 0;
                break;

            case TUTORIAL_SECTION_MODE.GET_FISH_TUTORAL:
                dicideNum = 1;
                break;

            case TUTORIAL_SECTION_MODE.END_GET_FISH_TUTORIAL:
                dicideNum = 2;
                break;

            case TUTORIAL_SECTION_MODE.JUMP_OKE_TUTORIAL:
                dicideNum = 3;
                break;

            case TUTORIAL_SECTION_MODE.END_JUMP_OKE_TUTORIAL:
                dicideNum = 4;
                break;

            case TUTORIAL_SECTION_MODE.JUMP_KAWARABAN_TUTORIAL:
                dicideNum = 5;
                break;
            case TUTORIAL_SECTION_MODE.END_JUMP_KAWARABAN:
                dicideNum = 6;
                break;
            case TUTORIAL_SECTION_MODE.JUMP_WATER_TUTORIAL:
                dicideNum = 7;
                break;
            case TUTORIAL_SECTION_MODE.END_JUMP_WATER:
                dicideNum = 8;
                break;
        }

        //何もフラグが立っていなかったら通常テンプレートを送る
        return dicideNum;
    }

    protected override void MakeSection()
    {
        //次の数字を保存する
        int sectionNameNumber = NextSectionDicide();

        Debug.Log("关卡" + sectionNameList[sectionNameNumber] + "将读取");
        //Sceneの追加。
        GameManager.instance.LoadSceneAddAsync(sectionNameList[sectionNameNumber]);
    }
}
