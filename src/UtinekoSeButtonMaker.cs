/*
 * Builds the grid of utineko voice buttons whenever the panel is enabled, and destroys them when
 * disabled. OnEnable snapshots the choice panel's selection and loads the voice dictionary. It
 * creates one button per entry and hands the count to the icon maker. It then links the arrow and
 * scroll to this maker and shifts the parent to the page holding the selected voice.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UtinekoSeButtonMaker : ButtonMaker
{
	[SerializeField]
	GameObject baseObject;

	[SerializeField]
	int _rowCount;

	[SerializeField]
	int _columnCount;

	[SerializeField]
	UtinekoListIconMaker iconMaker;

	[SerializeField]
	Vector2 parentInitPos;

	string orgnalKey = "mew";
	Dictionary<string, UtinekoVoiceData> seDictionary;
	UtinekoDataManager utinekoDataManager;
	ChoiceElementPanel choicePanel;
	public int createCount;		//生成したボタンの総数

	void OnEnable()
	{
		// Declared locally, so the choicePanel field used by Create and ProcessSprite is assigned
		// in Create instead.
		var choicePanel = FindObjectOfType<ChoiceElementPanel>();

		//これにより初期の表示状態を保存出来る
		choicePanel.SelectButtonNumberStockInitializeForVoice();
		choicePanel.SaveStringUpdate( choicePanel.selectButtonKeyStock );

		SetUp();
		// Looked up before Create because ProcessSprite reads sprites from it.
		if (utinekoDataManager == null)
		{
			utinekoDataManager = FindObjectOfType<UtinekoDataManager>();
		}
		Create();
		iconMaker.SetCreateCount(createCount);
		iconMaker.Initialize();

		var arrowButton = transform.parent.GetComponent<UtinekoArrowButton>();
		var scroll = transform.parent.GetComponent<ButtonScroll>();
		arrowButton.SetButtonMaker(this);
		scroll.SetButtonMaker(this);

		Transform parent = transform.parent;
		// Pages are betweenX * rowCount wide. With betweenX 100, a rowCount of 3 and group 2, x is
		// -2*300-115 = -715.
		float nextPageMoveX = betweenX * iconMaker.rowCount;
		Vector3 vec = new Vector3();
		vec.x = -iconMaker.nowGroupNum * nextPageMoveX - 115f;
		vec.y = parent.localPosition.y;
		parent.localPosition = vec;
		return;
	}

	void OnDisable()
	{	
		Destroy();
		return;
	}

	public void SetUp()
	{
		seDictionary = UtinekoDataManager.Instance.GetUtinekoVoiceDataDictionary();
		return;
	}

	public void Destroy()
	{
		// Unity's Destroy takes effect at frame end, so childCount stays fixed while this loop
		// runs.
		for(int i = 0; i < transform.childCount; i++)
		{
			Destroy(transform.GetChild(i).gameObject);
		}

		iconMaker.Destroy();

		return;
	}

	void Create()
	{
		choicePanel = FindObjectOfType<ChoiceElementPanel>();
		//盤面の表示に関する制御用変数
		bool isNextRow = false;
		int count = 0;
		int column = 0;
		int block = 0;
		int keyCount = 0;

		for(int i = 0; i < seDictionary.Count; i++)
		{
			var obj = (GameObject)ButtonMake(baseObject, transform.position);
			obj.transform.SetParent(transform);
			var objRect = obj.GetComponent<RectTransform>();

			float x = betweenX;
			float y = 0;

			// Every third button flips rows and restarts the column. Every sixth starts a new
			// block. Buttons 0 to 2 fill the top row, 3 to 5 the row at betweenY, and 6 starts
			// block 1.
			if((count != 0) && (count % 3) == 0)
			{
				column = 0;
				isNextRow = FlagChange(isNextRow);
				if((count != 0) && (count % 6) == 0)
				{
					block++;
				}
			}

			if(isNextRow)
			{
				y += betweenY;
			}

			// Each block is shifted right by _rowCount columns; with _rowCount 3, button 6 sits at
			// 3*betweenX.
			float block_x = x * _rowCount * block;

			objRect.localPosition = new Vector2(x * column + block_x, y);
			objRect.localScale = new Vector3( 1f, 1f, 1f );

			//10 番目のボタン (mew10) から 0 を付けない
			if(i >= 9)
			{
				keyCount++;
			}

			obj.GetComponent<UtinekoVoiceButton>().number = count;

			string key = MakeKey(keyCount, count);
			var voiceButton = obj.GetComponent<UtinekoVoiceButton>();
			voiceButton.key = key;
			ProcessSprite( obj, key );

			if(voiceButton.key == choicePanel.selectVoiceKey)
			{
				choicePanel.ButtonFrameUpdate(obj.transform);
				// Records which page holds the selected voice; OnEnable uses it to position the
				// parent.
				iconMaker.nowGroupNum = count / iconMaker.DrawNumGroup;
			}

			count++;
			column++;
			
			// After the loop this equals the dictionary's entry count.
			createCount = count;
		}
		return;
	}

	/// <summary>
	/// Adds one to the zero-based index and pads a 0 only while tenCount is 0.
	/// </summary>
	string MakeKey(int tenCount, int nowMakeCount)
	{
		string key = string.Empty;
		key += orgnalKey;
		nowMakeCount++;

		if(tenCount == 0)
		{
			key += "0";
		}

		key += nowMakeCount;

		return key;
	}

	//次の行に行くか、逆に戻るか
	bool FlagChange(bool flag)
	{
		bool result = false;
		if(	flag )
		{
			result = false;
			return result;
		}
		else if(!flag)
		{
			result = true;
			return result;
		}
		return result;
	}

	void ProcessSprite(GameObject obj, string key)
	{
		// Each generated key must exist in the dictionary, or the indexer throws
		// KeyNotFoundException.
		var data = seDictionary[key];
		obj.transform.GetChild(0).GetComponent<Image>().sprite 
		= utinekoDataManager.GetSpriteAsset(data.LoadAssetBundleName, data.ButtonSprite);

		UtinekoVoiceButton voiceButton = obj.GetComponent<UtinekoVoiceButton>();
		if(key == choicePanel.selectVoiceKey)
		{
			choicePanel.ButtonFrameUpdate(obj.transform);
		}
	}
}
