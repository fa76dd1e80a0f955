/*
 * Picks a random equipment key from one of the child capsule tables and turns the rarity weights
 * set in the inspector into percentages. Awake collects every CapsuleDataTable below this object
 * and scales rareProbability so the entries sum to 100, and GetProbablyValue reads those
 * percentages by index. GetCapsule picks an index in the table at tableId, choosing first between
 * the normal and event ranges when the table has an event part, then asks the table to turn that
 * index into a key.
 */
using System;
using UnityEngine;

public class CapsuleData : MonoBehaviour {

    [SerializeField]
    public float[] rareProbability;

    private float[] probablityPercent;

    [SerializeField]
    private int[] _resetFlagIndex;

    public int[] resetFlagIndex { get {return _resetFlagIndex;  } }

    [SerializeField]
    private string personalTableKey = string.Empty;

    [SerializeField]
    private int offsetEventProbability;

    private CapsuleDataTable[] capsuleDataTable;


    // Use this for initialization
    void Awake () {
        // Child tables are stored in hierarchy order, and that position is the tableId that
        // GetCapsule and GetCapsuleDataTable take.
        capsuleDataTable = GetComponentsInChildren<CapsuleDataTable>();
        float temp = 0;
        probablityPercent = new float[rareProbability.Length]; 
        for (int i = 0; i < rareProbability.Length; i++)
        {
            temp += rareProbability[i];
        }

        // This is the scale factor that makes the weights sum to 100. For example, weights {1, 3}
        // give 100 / 4 = 25, so the percentages become {25, 75}.
        temp = 100f / temp;

        for (int i = 0; i < rareProbability.Length; i++)
        {
            probablityPercent[i] =  rareProbability[i] * temp;
            Debug.Log(probablityPercent[i]);
        }
        

    }

    public float GetProbablyValue(int id)
    {
        return probablityPercent[id];      
    }


    public  string GetpersonalTableKey(int i)
    {
        // Appends the index in brackets, so a key of "cap" with i = 2 gives "cap[2]".
        string key= personalTableKey + "[" + i + "]";
        return key;

    }

  



    public string GetCapsule(int tableId)
    {


        int eventProbably = 0 ;

        if(capsuleDataTable[tableId].eventPartition!= 0)
        {
            Debug.Log("衣装类别检测");
            eventProbably = UnityEngine.Random.Range(0, 100);
            // Integer Random.Range excludes its maximum, so the roll is 0 to 99 and
            // offsetEventProbability shifts it. With an offset of 10, rolls 0 to 39 (40%) pick
            // from the normal range and the rest pick from the event range.
            if ((eventProbably + offsetEventProbability) < 50)
            {
                Debug.Log("通常衣装");
                eventProbably = UnityEngine.Random.Range(0, capsuleDataTable[tableId].eventPartition);
            }
            else
            {
                Debug.Log("活动服装");
                // Event items fill indexes eventPartition through size - 1 of the table's list.
                eventProbably = UnityEngine.Random.Range(capsuleDataTable[tableId].eventPartition, capsuleDataTable[tableId].size);
            }
            Debug.Log(eventProbably + "号 出现了");
        }
        else
        {
            Debug.Log("衣装类别不检测");
            eventProbably = UnityEngine.Random.Range(0, capsuleDataTable[tableId].size);
            Debug.Log(eventProbably + "号 出现了");
        }


        return capsuleDataTable[tableId].GetEquipmentDataKey(eventProbably);

    }

    public CapsuleDataTable GetCapsuleDataTable(int tableId)
    {
        return capsuleDataTable[tableId];
    }


}
