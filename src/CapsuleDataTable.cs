/*
 * Collects the EquipmentData components under the NormalTable child and an optional EventTable
 * child into one list, and turns list entries into manager keys. Normal items come first. When an
 * event table exists, eventPartition marks where event items start, and size records the total
 * that CapsuleData uses to bound its random picks. isFullRarityTable walks every entry and reports
 * whether each one is owned up to its rarity's possession cap.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CapsuleDataTable : MonoBehaviour {

    [SerializeField]
    public NEquipment.RARITY rarity;

    public int size;

    public int eventPartition;

    private List< EquipmentData> equipmentList = new List<EquipmentData>();

    // Use this for initialization
    void Awake(){

        var normalTable = transform.Find("NormalTable");
        var eventTable = transform.Find("EventTable");


        var equipments = normalTable.GetComponentsInChildren< EquipmentData> ();
        foreach (var item in equipments)
        {
            equipmentList.Add(item);
        }
        if (eventTable!=null)
        {
            // This is the count of normal items: 4 normal and 2 event items give eventPartition 4
            // and size 6. Without an event table, eventPartition keeps its serialized value.
            eventPartition = equipmentList.Count;
            equipments = eventTable.GetComponentsInChildren<EquipmentData>();
            foreach (var item in equipments)
            {
                equipmentList.Add(item);
            }
        }

        size = equipmentList.Count;

    }

    public string GetEquipmentDataKey(int id)
    {
        // LocalKey goes through int.Parse, so it must hold an integer or the call throws.
        return EquipmentDataManager.Instance.GetEquipmentDataKey(
            equipmentList[id].Id,
            int.Parse(equipmentList[id].LocalKey));
    }
    
    public bool isFullRarityTable()
    {
        for (int i = 0; i < size; i++)
        {
            EquipmentData tmp = EquipmentDataManager.Instance.GetEquipmentData(GetEquipmentDataKey(i));
            // The first entry below its rarity's cap ends the scan with false, and true comes back
            // only when all size entries are at or above their cap.
            if (tmp.Count < EquipmentDataManager.Instance.maxPossessionNum[(int)tmp.rarity])
            {
                Debug.Log(tmp.LocalKey + ":Level:" + tmp.Count);
                Debug.Log("MaxLevel:" + EquipmentDataManager.Instance.maxPossessionNum[(int)tmp.rarity]);
                Debug.Log(tmp.LocalKey + " is notMax");
                return false;
            }
        }
        return true;
    }



}
