/*
 * Key/value string pairs in the shape JsonUtility fills from {"maplist":[...]}.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class Welletec8MapData{

	[System.Serializable]
	public class PairData
	{
        public string value;
        public string key;
	}

	[SerializeField]
	public List<PairData> maplist;
}
