/*
 * Disables the scaffold's BoxCollider2D while an object tagged Player stays inside one of its
 * triggers, and turns it back on once the Player leaves.
 */
using UnityEngine;

public class Scaffold : MonoBehaviour
{
    private bool setOff;

    // 足場の当たり判定
    private BoxCollider2D colliderOfScaffold;

    // Use this for initialization
    void Start ()
    {
        colliderOfScaffold = GetComponent<BoxCollider2D>();
    }
	
	// Update is called once per frame
	void Update ()
    {
        // The trigger callbacks only set the flag, and this step applies it to the collider on
        // every frame.
        if(setOff == true)
        {
            colliderOfScaffold.enabled = false;
        }
        else
        {
            colliderOfScaffold.enabled = true;
        }
	}

    private void OnTriggerStay2D(Collider2D col)
    {
        if(col.gameObject.tag == "Player")
        {
            setOff = true;
        }
    }

    private void OnTriggerExit2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            setOff = false;
        }
    }
}
