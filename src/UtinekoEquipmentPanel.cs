using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class UtinekoEquipmentPanel : MonoBehaviour {

	[SerializeField]
	private UtinekoEquipButtonMaker _equipButtonMaker;
	[SerializeField]
	private NowUtinekoInfoChanger _nekoInfo;

	public GameObject nowEquipmentObject;

	void OnEnable () {
		StartCoroutine( Initialize() );
	}

	void OnDisable()
	{
		_equipButtonMaker.Destroy();
	}

	IEnumerator Initialize()
	{
		while( !_equipButtonMaker.isActiveAndEnabled )
		{
			yield return null;
		}

		string key = PlayerDataManager.Instance.equipUtinekoKey;
		EquipmentData dat = EquipmentDataManager.Instance.GetEquipmentData( key );
	}

	public void UpdateNekoSprite()
	{
		_nekoInfo.ChangeEquipSprite( (int)NUtinekoImage.IMAGE_LAYER.EQUIIP , _equipButtonMaker.selectEquipKey );
		_nekoInfo.ChangeClothNameText( _equipButtonMaker.selectEquipKey );
	}
    }
