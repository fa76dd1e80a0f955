/*
 * Collects the PresentData components on this GameObject and its children once in Awake and keeps
 * them across scene loads for ItemPresenter to read; a second copy destroys itself, so its
 * presents are not collected.
 */
using UnityEngine;

public class PresentDataTable : MonoBehaviour
{
    private static PresentDataTable instance = null;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);

            // GetComponentsInChildren includes this object itself and, by default, skips inactive
            // children, so a present can be switched off by deactivating its child object.
            presentDataTable = this.GetComponentsInChildren<PresentData>();
            Debug.Log("礼物" + presentCount + "个 持有");
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public PresentData[] presentDataTable
    {
        get; private set;
    }

    public int presentCount
    {
        get
        {
            return presentDataTable.Length;
        }
    }
}
