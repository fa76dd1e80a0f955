/*
 * Loads the saved user ID at construction, where "0" means no ID exists yet. A new ID is built
 * from two random numbers once CreateID has been called for both ID1 and ID2, in either order. The
 * new ID is then saved through SaveManager and PlayerPrefs.Save.
 */
using UnityEngine;

/// <summary>
/// ユーザーIDの生成、管理を行う.
/// </summary>
public class UserIDManager {

	/// <summary>
	/// ID生成が終わったかのフラグナンバーID
	/// </summary>
	public enum IDNumber{ID1, ID2}
	/// <summary>
	/// User I Dキー.
	/// </summary>
	const string USER_ID_KEY = "UserIDKey";
	/// <summary>
	/// The ID factory.
	/// </summary>
	IDFactory idFactory;


	/// <summary>
	/// ID1用の乱数.
	/// </summary>
	uint id1 = 0;
	/// <summary>
	/// ID2用の乱数.
	/// </summary>
	uint id2 = 0;

	/// <summary>
	/// Gets the user ID.
	/// </summary>
	/// <value>The user ID.</value>
	public uint userID{ get; private set;}

	/// <summary>
	/// Creates the user manager.
	/// </summary>
	public UserIDManager(){

		idFactory = new IDFactory ();
		string id = SaveManager.Instance.GetString (USER_ID_KEY, "0");

		userID = uint.Parse (id);

		Debug.Log ("用户ID" + userID + string.Empty);
	}

	/// <summary>
	/// Create the specified num.
	/// </summary>
	/// <param name="num">Number.</param>
	public void CreateID(IDNumber num){
		
		// When an ID already exists, the tutorial counts as finished: the saved TutorialState is
		// set to 1 and GameManager is told the tutorial has ended.
		if (userID != 0) {
			Debug.Log ("用户ID已生成");
			if (SaveManager.Instance.GetInt ("TutorialState", -1, false) != 1) {
				SaveManager.Instance.SetInt ("TutorialState", 1, false);
			}
			GameManager.instance.SetTutorialState (GameManager.TUTORIAL_STATE.TUTORIAL_END);
			return;
		}

		// idの生成
		uint id = idFactory.CreateID(); 

		switch (num) {
		case IDNumber.ID1:
			id1 = id;
			break;
		case IDNumber.ID2:
			id2 = id;
			break;
		}

		if (id1 != 0 && id2 != 0) {
			CreateUserID ();

		}
	}

	/// <summary>
	/// Creates the user ID.
	/// </summary>
	void CreateUserID(){

		id1 /= 100000;
		id1 *= 100000; 
		Debug.Log ("ID1 : " + id1);

		id2 /= 100000;
		Debug.Log ("ID2 : " + id2);

		// For example, id1 1234567890 becomes 1234500000 and id2 987654321 becomes 9876, giving
		// 1234509876; id2/100000 is at most 42949, so the sum stays within uint.
		userID = id1 + id2;
		SaveManager.Instance.SetString (USER_ID_KEY, userID.ToString ());
		PlayerPrefs.Save ();

		Debug.Log ("用户ID" + userID + string.Empty);
	}

}
