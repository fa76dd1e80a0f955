/*
 * An effect that plays its configured sound effect and can end itself by hiding its object,
 * destroying itself or destroying its parent.
 */
using UnityEngine;

public class SpeedUpEffect : MonoBehaviour,IEffect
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

	private void NonActive()
	{
		this.gameObject.SetActive(false);
	}

	public void ParentDestroy()
	{
		Destroy(transform.parent.gameObject);
	}

	private void isDestroy()
	{
		Destroy(this.gameObject);
	}
}
