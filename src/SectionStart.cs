/*
 * Starts making the next section whenever an object tagged Section leaves this trigger, by calling
 * LoadNewSection on the factory found in Start.
 */
using UnityEngine;

public class SectionStart : MonoBehaviour
{
    // セクションの生成は別scriptが管理しています
    private SectionFactory sectionFactory;

    // Use this for initialization
    void Start ()
    {
        sectionFactory = FindObjectOfType<SectionFactory>();
    }

    private void OnTriggerExit2D(Collider2D coll)
    {
        // 次のセクションの生成
        if (coll.tag == "Section")
        {
            sectionFactory.LoadNewSection();
        }
    }
}
