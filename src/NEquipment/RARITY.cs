using UnityEngine;
using NEquipment;       // 装備名前空間

namespace NEquipment
{
    // 装備のレアリティ
    public enum RARITY
    {
        RARITY_ONE = 0,     // レアリティ1
        RARITY_TWO,         // レアリティ2
        RARITY_THREE,       // レアリティ3
        RARITY_FOUR,        // レアリティ4
    }
}
