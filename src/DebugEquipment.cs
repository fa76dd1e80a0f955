/*
 * Passes destLevel to EquipmentDataManager.SetAllEquipmentHasCount for every equipment.
 */
using UnityEngine;

public class DebugEquipment : MonoBehaviour 
{
	public void SetLevelEquipment(int destLevel)
	{
		EquipmentDataManager.Instance.SetAllEquipmentHasCount(destLevel);
	}
}
