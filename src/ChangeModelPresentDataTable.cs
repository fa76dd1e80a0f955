/*
 * Configures the PresentData children from inspector values. SetPresent gathers them and splits
 * the comma-separated count string. When there is one count per child, each gets the shared user
 * ID array, a name built from date, object name and addressee, and its parsed count.
 */
using UnityEngine;

public class ChangeModelPresentDataTable : MonoBehaviour {

	//プレゼントのIDを配列で入れる{ID,ID}
	[SerializeField]
	private uint[] _presentUserIDList;
    /// <summary>
    /// Null until SetPresent runs, so presentCount can only be read after that call.
    /// </summary>
    public PresentData[] changeModelPresentDataTable { get; private set; }
	//配列分のプレゼントをインスタンスして欲しいときはここを参照する←残しておくと便利そうだよね！
	public int presentCount{ get { return this.changeModelPresentDataTable.Length; }}
	public uint[] presentUserIDList { get { return this._presentUserIDList; } }

	//プレゼントの数・日付・渡し主
	//プレゼントの数は , で分割する()

	[SerializeField]
	private string _presentNum;//↓で分割したのを入れる
	private string[] _presentNumArray;

	private string[] kugiri = new string[] { "," };
	public string presentNum
	{
		get{ return _presentNum ;}
		set{ _presentNum = value ;}
	}
	public string[] presentNumArray
	{
		get{ return _presentNumArray ;}
		set{ _presentNumArray = value ;}
	}

	[SerializeField]
	private string _presentDate = string.Empty;
	[SerializeField]
	private string _presentAddressee = string.Empty;

	public string presentDate{ get { return this._presentDate; } }
	public string presenAddressee{ get { return this._presentAddressee; } }

    public void SetPresent()
    {
        changeModelPresentDataTable = GetComponentsInChildren<PresentData>();
		Debug.Log("礼物" + presentCount + "个 持有");

		//文字{50,20}を50文字と20文字に分割する{50},{20}
       	presentNumArray = presentNum.Split(kugiri, System.StringSplitOptions.RemoveEmptyEntries);
		
		// Example: "50,,20" splits to {"50","20"}, and two PresentData children get 50 and 20 in
		// child order. A non-numeric entry makes int.Parse throw, and a length mismatch assigns
		// nothing.
		for (int i = 0; i < presentCount; i++)
        {
            //プレゼントのをインスタンスして数とUserIDはプレゼント数分用意する
            if (changeModelPresentDataTable.Length == presentNumArray.Length)
            {
			    //表示したいプレゼントID表の数を変更することで一度に複数用意する
                changeModelPresentDataTable[i].presentUserIDList = presentUserIDList;
               //プレゼント名変更
				changeModelPresentDataTable[i].presentName = presentDate +changeModelPresentDataTable[i].gameObject.name+presenAddressee;
				//切り分けられた配列をint型に変更し該当プレゼントの数をそれぞれ代入する
				changeModelPresentDataTable[i].presentNum = int.Parse (presentNumArray[i]);
			}
        }

    }

	
}
