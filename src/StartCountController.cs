/*
 * Runs a start countdown built from child objects named Count3, Count2 and Count1AndStart. Start
 * hides every child, StartCount shows only Count3 and sets isCount, and FinishCount clears it, so
 * callers can poll IsCount to see whether the countdown is still running. Init hides the three
 * named children directly, so all three must exist.
 */
using UnityEngine;

public class StartCountController : MonoBehaviour {

    private GameManager gameManager;
    private Animator animator;
    /// <summary>
    /// Starts as true, so IsCount reports a running countdown even before StartCount is called.
    /// </summary>
    private bool isCount = true;

    private void Start()
    {
        gameManager = FindObjectOfType<GameManager>();

        for (int i = 0; i < transform.childCount; i++)
        {
            var child = transform.GetChild(i);
            Animator anim = child.GetComponent<Animator>();
            // Each child is reached through its Animator, so every child needs one or this line
            // throws.
            anim.gameObject.SetActive(false);
        }

        animator = GetComponent<Animator>();
    }


    public bool IsCount()
    {
        return isCount;
    }


    public void StartCount()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            var child = transform.GetChild(i);

            if (child.name == "Count3")
            {
                Animator anim = child.GetComponent<Animator>();
                anim.gameObject.SetActive(true);
                isCount = true;
            }
        }
    }

  



    public void FinishCount()
    {
        isCount = false;
    }

    public void Init()
    {
        // transform.Find returns null for a missing child, and reading gameObject from that null
        // would throw.
        GameObject count3 = transform.Find("Count3").gameObject;
        GameObject count2 = transform.Find("Count2").gameObject;
        GameObject count1StartObj = transform.Find("Count1AndStart").gameObject;
        count3.SetActive(false);
        count2.SetActive(false);
        count1StartObj.SetActive(false);
    }


}
