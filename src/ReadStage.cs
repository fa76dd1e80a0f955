/*
 * Builds a stage from a text layout at Start: each non-blank line of the form "type,x,y" spawns
 * one prefab at (x, y, 0) with the prefab's own rotation.
 */
using UnityEngine;

public class ReadStage : MonoBehaviour {
	[SerializeField] public TextAsset _layout;
	[SerializeField] public GameObject[] _objs;

	// Use this for initialization
	void Start () {
		readMap();
	}
	void readMap()
	{    
		char[] splitChar = new char[]{'\r','\n'};
		string[] lines = _layout.text.Split (splitChar, System.StringSplitOptions.RemoveEmptyEntries);
		foreach(string line in lines)
		{
			string[] datas = line.Split (",".ToCharArray ());
			// Letters A to D pick _objs entries 0 to 3, and any other letter picks 0; for
			// "B,12,-3" the second prefab appears at (12, -3, 0).
			int objInt = getObj (datas[0]);
			GameObject obj = _objs[objInt];
			Vector2 pos = new Vector2 (int.Parse(datas[1]), int.Parse(datas[2]));
			createObj (obj, pos);
		}
	}
	int getObj(string objType)
	{
		int num = 0;
		switch (objType) {
		case "A":
			num = 0;
			break;
		case "B":
			num = 1;
			break;
		case "C":
			num = 2;
			break;
		case "D":
			num = 3;
			break;
		default:
			num = 0;
			break;

		}

		return num;
	}
	void createObj(GameObject obj, Vector2 pos)
	{
		GameObject go = (GameObject)Instantiate (obj, new Vector3 (pos.x , pos.y, 0), obj.transform.rotation);
	}

}
