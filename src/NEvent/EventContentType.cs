using UnityEngine;

namespace NEvent
{
    // イベントコンテンツ種別
    public enum EventContentType
    {
        CONTENT_CAPSULE = 0,    // カプセルコンテンツ
        CONTENT_RUNGAME,        // スコア参加コンテンツ
        CONTENT_BOTH,           // 両方
        CONTENT_NONE,           // 空き
    }
}
