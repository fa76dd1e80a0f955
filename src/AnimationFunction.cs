/*
 * Small helpers that hide this GameObject, destroy it or its parent, and switch the scene's
 * EventSystem on or off to block or restore UI input.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class AnimationFunction : MonoBehaviour {

	void NonActive()
	{
		gameObject.SetActive(false);
	}

	void ParentDestroy ()
	{
		// できれば諸々アニメーションの調整をしたい。
		Destroy(transform.parent.gameObject);
	}


	void isDestroy()
	{
		// できれば諸々アニメーションの調整をしたい。
		Destroy(gameObject);
	}
  
	/// <summary>
	/// Looks up the EventSystem on every call, so one must be present in the scene.
	/// </summary>
	public void EventSystemOn()
  {
    // EventSystem取ってくる
    EventSystem system = FindObjectOfType<EventSystem>();
    system.enabled = true;
  }

  public void EventSystemOff()
  {
    // EventSystem取ってくる
    EventSystem system = FindObjectOfType<EventSystem>();
    system.enabled = false;
  }
}
