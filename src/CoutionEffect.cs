/*
 * A cut-in effect that points its canvas at the main camera on Awake, plays its configured sound
 * effect and can destroy its whole root after a delay.
 */
using UnityEngine;

public class CoutionEffect : MonoBehaviour,IEffect
{
	[SerializeField]
	private string seName = "12_cut_in";

	// Use this for initialization
	void Awake()
	{
		Canvas canvas = GetComponentInParent<Canvas>();
		GameObject cameraObject = GameObject.Find ("FreeRunMainCamera");
		canvas.worldCamera = cameraObject.GetComponent<Camera> ();
	}

	public void Destroy (int duration)
	{	
		// The int duration is converted to float seconds for UnityEngine.Object.Destroy.
		Destroy(transform.root.gameObject,duration);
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
