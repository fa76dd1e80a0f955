/*
 * On Awake, feeds the best score, best fish count, best distance and play count to each number
 * object's ScoreAmountRender. It then shows the run sprite of the item equipped when the best
 * score was set.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayDataPanel : MonoBehaviour 
{
	[SerializeField]
	GameObject bestScoreNumber;
	[SerializeField]
	GameObject bestFishNumber;
	[SerializeField]
	GameObject bestDistanceNumber;
	[SerializeField]
	GameObject playCountNumber;

    [SerializeField]
    Image UseNekoImage;

	void Awake()
	{
		// Each number object must carry a ScoreAmountRender component.
		bestScoreNumber.GetComponent<ScoreAmountRender>().CreateEffect(PlayerDataManager.Instance.hiScore);
		bestFishNumber.GetComponent<ScoreAmountRender>().CreateEffect(PlayerDataManager.Instance.hiFish);
		bestDistanceNumber.GetComponent<ScoreAmountRender>().CreateEffect(PlayerDataManager.Instance.hiDistance);
		playCountNumber.GetComponent<ScoreAmountRender>().CreateEffect(PlayerDataManager.Instance.GetplayCount());

        string key = PlayerDataManager.Instance.hiScoreEquipKey;
        // An empty key hides the image and ends Awake early.
        if(key.Equals(string.Empty))
        {
            UseNekoImage.gameObject.SetActive(false);
            return;
        }

        EquipmentData equipData = EquipmentDataManager.Instance.GetEquipmentData(key);
        SpriteChanger.ChangeSprite(UseNekoImage, equipData.GetRunSprite(), true);


        NekoData.NekoId[] nekoIdList = NekoDataManager.Instance.GetReleaseNekoList();
    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
