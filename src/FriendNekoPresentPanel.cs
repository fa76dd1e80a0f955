/*
 * Shows parts of a friend-cat present panel: each Set method activates one child object, and
 * SetItemObj also fills that child's icon and count text. CleanUpFriendNeko asks MainMenu to hide
 * the friend cat.
 */
using UnityEngine;
using UnityEngine.UI;
public class FriendNekoPresentPanel : MonoBehaviour {

	[SerializeField]
	private GameObject MovieObj;
	[SerializeField]
	private GameObject FishBlueObj;
	[SerializeField]
	private GameObject FishRedObj;
	[SerializeField]
	private GameObject FishGoldObj;
	[SerializeField]
	private GameObject ItemObj;

	public void SetMovieObj()
	{
		MovieObj.SetActive( true );
	}
	public void SetFishBlueObj()
	{
		FishBlueObj.SetActive( true );
	}
	public void SetFishRedObj()
	{
		FishRedObj.SetActive( true );
	}
	public void SetFishGoldObj()
	{
		FishGoldObj.SetActive( true );
	}
	public void SetItemObj( ItemData.ITEM_KIND kind , PresentData present )
	{
		ItemObj.SetActive( true );
		ItemData data = ItemDataManager.Instance.GetItemData( kind );
		// Children are looked up by path, so ItemObj must contain "Image/ItemImage" and
		// "Text/CountText"; otherwise Find returns null and the next line throws.
		Transform t = ItemObj.transform.Find( "Image/ItemImage" );
		t.GetComponent<Image>().sprite = data.GetNormalButtonSprite();
		t = ItemObj.transform.Find( "Text/CountText" );
		t.GetComponent<Text>().text = present.GetPresentCategoryText();
	}

	public void CleanUpFriendNeko()
	{
		MainMenu main = GameObject.FindObjectOfType<MainMenu>();
		main.SetActiveFriendNeko( false );
	}
}
