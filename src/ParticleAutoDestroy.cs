/*
 * Destroys its object once the attached ParticleSystem's duration has elapsed, scheduled from
 * Start; a ParticleSystem on the same object is required.
 */
using UnityEngine;

public class ParticleAutoDestroy : MonoBehaviour {

	protected ParticleSystem particle = null;
	
	protected virtual void Start()
	{
		particle = GetComponent<ParticleSystem>();
		DelayDestroy();
	}
	
	protected void DelayDestroy()
	{
		GameObject.Destroy(this.gameObject,particle.duration);
	}
	
	void Update()
	{
		
	}
}
