using UnityEngine;

public interface IEffect 
{
	void Destroy (int duration);
	
	void PlaySE();
	
	void PlayBGM();
	
	void StopSE();
	
	void StopBGM();
}
