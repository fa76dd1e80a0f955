using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 破棄されないマネージャーの一覧. 各マネージャーが Awake で自分を登録する.
/// </summary>
public class ManagerList : MonoBehaviour
{
    public static ManagerList instance { get; private set; }

    private Dictionary<string, GameObject> managers = new Dictionary<string, GameObject>();

    void Awake()
    {
        if (instance != null)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void SetManagerList(string typeName, GameObject obj)
    {
        managers[typeName] = obj;
    }
}
