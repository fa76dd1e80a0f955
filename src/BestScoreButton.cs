/*
 * Drives the animator's IsNewRecord flag from whether the player's score was updated. The value is
 * read once at Start and stays on until LookNewRecord turns it off.
 */
using UnityEngine;

public class BestScoreButton : MonoBehaviour
{
	private void Start()
	{
		isNewRecord = PlayerDataManager.Instance.isScoreUpdate;
	}

	private void Update()
	{
		// The flag is written every frame, so after LookNewRecord the animator sees false on the
		// next Update.
		Animator animator = GetComponent<Animator>();
		if (isNewRecord)
		{
			animator.SetBool("IsNewRecord", true);
			return;
		}
		animator.SetBool("IsNewRecord", false);
	}

	public void LookNewRecord()
	{
		isNewRecord = false;
	}

	private bool isNewRecord;
}
