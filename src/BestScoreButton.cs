/*
 * Drives the animator's IsNewRecord flag from whether the player's score was updated. The value is
 * read once at Start and stays on until LookNewRecord turns it off.
 */
using UnityEngine;

public class BestScoreButton : MonoBehaviour
{
	// Token: 0x06000920 RID: 2336 RVA: 0x0005ABD6 File Offset: 0x00058DD6
	private void Start()
	{
		this.isNewRecord = PlayerDataManager.Instance.isScoreUpdate;
	}

	// Token: 0x06000921 RID: 2337 RVA: 0x0005ABE8 File Offset: 0x00058DE8
	private void Update()
	{
		// The flag is written every frame, so after LookNewRecord the animator sees false on the
		// next Update.
		Animator component = base.GetComponent<Animator>();
		if (this.isNewRecord)
		{
			component.SetBool("IsNewRecord", true);
			return;
		}
		component.SetBool("IsNewRecord", false);
	}

	// Token: 0x06000922 RID: 2338 RVA: 0x0005ABD1 File Offset: 0x00058DD1
	public void LookNewRecord()
	{
		this.isNewRecord = false;
	}

	// Token: 0x040008FF RID: 2303
	private bool isNewRecord;
}
