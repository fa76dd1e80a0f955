/*
 * An effect whose only active behaviours are playing its configured sound effect and hiding its
 * own object through ActiveOff.
 */
using UnityEngine;

public class GroupBonusEffect : MonoBehaviour,IEffect
{
	[SerializeField]
	private string seName;
	
	public void PlaySE()
	{
		AudioManager.instance.PlaySE(seName);
	}
	
	public void PlayBGM()
	{
		
	}
	
	public void StopSE()
	{
		
	}
	
	public void StopBGM()
	{
		
	}

	public void Destroy(int duration)
	{
		
	}

	public void ActiveOff()
	{
		this.gameObject.SetActive(false);
	}
}
