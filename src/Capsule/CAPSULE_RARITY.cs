/*
 * Capsule rarity kinds; NOMAL is 0, so it is the default value.
 */
namespace Capsule
{
    /// <summary>
    /// カプセルレアリティ
    /// </summary>
    public enum CAPSULE_RARITY
    {
        NOMAL,	//!< ノーマル
        RARE,	//!< レア
        TUTORIAL,	//!< チュートリアル
    }
}
