using UnityEngine;

namespace NSkillAndParameter 
{
    // スキル
    public enum SKILL_LIST
    {
        SKILL_EXTEND_JUMP_POWER = 0,    // ジャンプ力強化
        SKILL_TRIPLE_JUMP,              // 三段とび
        SKILL_GLIDE,                    // グライド
        SKILL_UNDER_DASH,               // アンダー疾走
        SKILL_EXTEND_GET_AREA,          // 取得範囲拡大
        SKILL_GET_FISH_NUM_UP,          // 取得魚数アップ
        SKILL_SCORE_UP_BY_JUMP,         // ジャンプすればするほどスコア
        SKILL_SUPER_GLIDE,              // バリアグライド
        SKILL_KAWARA_MOVE_DOWN,         // 瓦移動の減衰緩和
        SKILL_NEKO_SPEED_UP,            // 猫移動速度アップ
        SKILL_MIZUKIRI,                 // 水切り
        SKILL_ALL,                      // スキル全て
    }

    // パラメータ一覧
    public enum PARAMETER_LIST
    {
        PARAM_GET_AREA_WIDTH = 0,       // 取得範囲　横
        PARAM_GET_AREA_HEIGHT,          // 取得範囲　高
        PARAM_EX_PERFECT_BONUS,         // 生魚取得パーフェクトボーナス
        PARAM_SCORE_UP,					// 魚取得距離(スコア加算)
        PARAM_FISH_UP,					// 魚取得数
        PARAM_PROBABILITY_GUARD,		// ミスカバー
        PARAM_PERFECT_GUARD,			// パーフェクトカバー
        PARAM_JUMP_BONUS_LIMIT,			// ジャンプボーナスの増加上限
        PARAM_KAWARA_PROBABILITY_SHOT,  // ジャンプ誘発瓦の飛ばす確率
        PARAM_DISTANCE_SCORE_UP,        // 距離スコアアップ
        PARAM_ALL,                      // 全てのパラメータ
    }
}
