/*
 * Enumerates the requirement kinds a daily mission can set and the reward kinds it can grant.
 */
using UnityEngine;
using NEquipment;                           // 装備名前空間
using Welletec.Singleton;                      // シングルトン

namespace DailyMission              // デイリーミッション名前空間
{
    // ExcelNoのリクエスト種別
    public enum REQUIRE_CATEGORY
    {
        /// <summary>
        /// Later members count up from 0, so fish is 1 and score is 2.
        /// </summary>
        MISSION_RUN_DISTANCE = 0,           // 走行距離ミッション
        MISSION_GET_FISH,                   // 魚取得ミッション
        MISSION_GET_SCORE,                  // 獲得スコアミッション
    }

    // ExcelNoの報酬種別
    public enum REWARD_CATEGORY
    {
        REWARD_FISH = 0,            // 報酬魚
    }
}
