/*
 * Shows the StandbySprite entry at index spriteNum on the attached Image once, at Start; the index
 * must lie within the array.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageNum : MonoBehaviour {

	Image image;
	public Sprite[] StandbySprite;
	public int spriteNum;

	// Use this for initialization
	void Start () {
		image = this.gameObject.GetComponent<Image> ();
		image.sprite = StandbySprite[spriteNum];

	}
	
	void ChangeStateToHold(){
		
	}
	// Update is called once per frame
	void Update () {

	}
}
