/*
 * Sets the Animator bool IsStock every frame to match whether PresentStock holds a present.
 */
using UnityEngine;

public class PresentButton : MonoBehaviour 
{

	private PresentStock stock;

	private void Start()
	{
		// Read in Start, so Update needs PresentStock.instance to exist by then.
		stock = PresentStock.instance;
	}

	private void Update()
	{
		//アニメーションの更新
		var animator = GetComponent<Animator>();
		if(stock.hasPresent)
		{
			animator.SetBool("IsStock", true);
		}
		else
		{
			animator.SetBool("IsStock", false);
		}
	}

	/// <summary>
	/// Does the same work as Update on demand.
	/// </summary>
	void AnimationUpdate()
	{
		var animator = GetComponent<Animator>();
		if(stock.hasPresent)
		{
			animator.SetBool("IsStock", true);
		}
		else
		{
			animator.SetBool("IsStock", false);
		}
	}
}
