/*
 * Shows how many ad movies can still be played and disables the button once the limit is reached.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoviePanel : MonoBehaviour {

	[SerializeField]
	private Text NowCountText;

	[SerializeField]
	private Button MovieButton;

	private void OnEnable()
	{
		CountUpdate();
	}

	public void CountUpdate()
	{
		int maxNum = AdvertisementMovieManager.instance.maxCanPlayMovie;
		int nowNum = AdvertisementMovieManager.instance.countPlayMovie;
		// Example: max 5 and played 3 shows "2", and the button stays usable.
		NowCountText.text = ( maxNum - nowNum ).ToString();
		
		if( nowNum >= maxNum )
		{
			MovieButton.interactable=false;
		}
		else
		{
			MovieButton.interactable=true;
		}
	}
}
