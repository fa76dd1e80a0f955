using UnityEngine;

namespace NClothShop
{
    // パネルの種類
    public enum PanelType
    {
        SELECT_RARITY,      // レアリティ選択
        SELECT_EQUIPMENT,   // 装備選択
        PANEL_ALL,          // 画面一切
    }
}
