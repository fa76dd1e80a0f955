/*
 * Holds one inspector-set event: its content type, a start and end date string, and capsules
 * listed by rarity. A capsule event is active only when the content is capsule or both and the
 * local time lies between the dates. The banner and the event capsules follow that same check.
 */
using System;
using UnityEngine;
using Capsule;
using NEvent;

//イベントの期間と内容を管理する
public class EventManager : MonoBehaviour
{
    //イベントの内容
    [SerializeField]
    private EventContentType contentType = EventContentType.CONTENT_NONE;

    //期間 (開始日時から終了日時まで)
    [SerializeField]
    private string startDate = string.Empty;
    [SerializeField]
    private string endDate = string.Empty;

    //イベントのカプセル (CAPSULE_RARITY の順, 無いものは null)
    [SerializeField]
    private CapsuleData[] eventCapsuleData;

    //カプセルのイベント期間中か
    bool IsCapsuleEvent()
    {
        if (contentType != EventContentType.CONTENT_CAPSULE && contentType != EventContentType.CONTENT_BOTH) return false;
        DateTime now = DateTime.Now;
        // The start is inclusive and the end exclusive. Both strings are parsed with the current
        // culture on every call, so an empty or malformed date throws here.
        return DateTime.Parse(startDate) <= now && now < DateTime.Parse(endDate);
    }

    //イベント中ならバナーを出す
    public void ExecuteEventCapsuleContent(GameObject capsuleBanner)
    {
        capsuleBanner.SetActive(IsCapsuleEvent());
    }

    //イベントのカプセルを返す (無ければ null)
    public CapsuleData GetEventCapsuleData(CAPSULE_RARITY rarity)
    {
        // A rarity past the array's end gives null, the same as when no event is running.
        if (!IsCapsuleEvent() || eventCapsuleData.Length <= (int)rarity) return null;
        return eventCapsuleData[(int)rarity];
    }
}
