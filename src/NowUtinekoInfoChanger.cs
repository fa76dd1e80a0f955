/*
 * Draws the selected utineko from stacked image layers instead of one sprite: each part fills the
 * layer at its own index, then the clothing layer is drawn from equipment and the name text is
 * set. Clothing previews and name swaps can be applied later through the public methods.
 */
using UnityEngine;
using UnityEngine.UI;

public class NowUtinekoInfoChanger : NowEquipmentNekoSpriteChanger {

	[SerializeField]
	private Text UtinekoNameText;

	private string _nekoName;

	[SerializeField]
	private Image[] imageLayerObj = new Image[5];

	public override void ChangeSprite ()
	{
		//ウチネコがいないとき
		if( UtinekoManager.Instance.GetUtinekoCount() == 0 )
		{
			// With no utineko the object hides itself and skips drawing.
			this.gameObject.SetActive(false);
			return;
		}

		int nowSelectIndex = PlayerDataManager.Instance.selectUtinekoNo;
		UtinekoData data = UtinekoManager.Instance.GetUtinekoData(nowSelectIndex);

		// Part i goes to imageLayerObj[i], so there must be no more parts than layers; null parts
		// leave their layer as it was.
		for( int i = 0 ; i < data._parts.Count ; ++i )
		{
			UtinekoPartsData part = data._parts[i];
			if( part == null )
				{ continue; }

			Sprite sprite = null;
			switch( kind )
			{
			case KIND.RUN:
				// The RUN kind uses the part's Sleep01Sprite.
				sprite = UtinekoDataManager.Instance.GetSpriteAsset( part.LoadAssetBundleName , part.Sleep01Sprite );
				break;

			case KIND.SIT:
				sprite = UtinekoDataManager.Instance.GetSpriteAsset( part.LoadAssetBundleName , part.Sit01Sprite );
				break;
			}


			imageLayerObj[i].sprite = sprite;
		}
		
		//服
		ChangeEquipSprite( (int)NUtinekoImage.IMAGE_LAYER.EQUIIP );
		
		ChangeNekoNameText( data );

	}
	public void ChangeEquipSprite(int setIndex , string equipkey = "")
	{
		// Indices outside the layer array are ignored, and an empty key means the utineko's
		// current equipment.
		if( setIndex < 0 )
		{
			return;
		}
		if(imageLayerObj.Length <= setIndex )
		{
			return;
		}
		
		EquipmentData equipData = null;
		if( equipkey == string.Empty)
		{
			equipData = EquipmentDataManager.Instance.GetNowUtinekoEquipmentData();
		}
		else
		{
			equipData = EquipmentDataManager.Instance.GetEquipmentData( equipkey );
		}

		Sprite sprite = null;
		switch( kind )
		{
		case KIND.RUN:
			sprite = equipData.GetRunSprite();
			break;

		case KIND.SIT:
			sprite = equipData.GetSitSprite();
			break;
		}

		if( sprite != null )
		{
			imageLayerObj[setIndex].color = Color.white;
			SpriteChanger.ChangeSprite(imageLayerObj[setIndex] , sprite , true);		
		}
		else
		{
			// With no sprite the layer is made fully transparent rather than cleared, which hides
			// it.
			imageLayerObj[setIndex].color = new Color( 1.0f , 1.0f , 1.0f , 0.0f );
		}
	}

	private void ChangeNekoNameText( UtinekoData src )
	{
		if( UtinekoNameText != null )
		{
			UtinekoNameText.text = src._name;

			// Cached so ChangeNekoNameText() can restore the name after ChangeClothNameText has
			// replaced it.
			_nekoName = src._name;
		}
	}

	public void ChangeNekoNameText()
	{
		if( UtinekoNameText != null )
		{
			UtinekoNameText.text = _nekoName;
		}
	}

	public void ChangeClothNameText( string equipKey = "")
	{
		if( UtinekoNameText == null )
		{
			return ;
		}

		//equipKey = 服のEquipmentDataの持っているkey

		EquipmentData dat = null;

		if( equipKey == string.Empty)
		{
			dat = EquipmentDataManager.Instance.GetNowUtinekoEquipmentData();
		}
		else
		{
			dat = EquipmentDataManager.Instance.GetEquipmentData( equipKey );
		}

		UtinekoNameText.text = dat.EquipName;
	}
}
