/*
 * An effect whose only active behaviour is playing its configured sound effect through
 * AudioManager.
 */
using UnityEngine;

public class Stamp : MonoBehaviour,IEffect
{	
	[SerializeField]
	private string seName = "07_landing";

	public void Destroy (int duration)
    {
    }

	public void PlayBGM()
	{
	
	}

	public void PlaySE()
    {
		AudioManager.instance.PlaySE(seName);
	}
	
	public void StopBGM()
	{
	
	}

	public void StopSE()
	{
		
	}
}
