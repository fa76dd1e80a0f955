/*
 * Acts as the removal boundary: whatever leaves this trigger is handled by its tag, so sections
 * and stage objects are handed to StageManager to be destroyed, and fallen fish reset the fish
 * combo.
 */
using UnityEngine;

public class SectionEnd : MonoBehaviour
{
    // 同管理必要
    private StageManager stageManager;

    // Use this for initialization
    void Start ()
    {
        stageManager = FindObjectOfType<StageManager>();
    }

    private void OnTriggerExit2D(Collider2D coll)
    {
        // セクションを消す
        if(coll.tag == "Section")
        {
            // RemoveSection also destroys the section and advances the finished-section count,
            // which drives the speed-ups and mode changes.
            stageManager.RemoveSection(coll.GetComponent<StageSection>());
        }

        // 落ちた魚のコンボをリセット
        if (coll.tag == "Stage")
        {
            if (coll.GetComponent<Fish>() != null)
            {
                ScoreManager.instance.ResetGetFishCombo();
            }
        }

        // 場所にとどまり続けるオブジェクトを削除
        if (coll.tag == "StageObject")
        {
            stageManager.RemoveStageObject(coll.GetComponent<StageObject>());
        }

        if(coll.tag == "Effect")
        {
            stageManager.RemoveStageObject(coll.GetComponent<StageObject>());
        }
    }
}
