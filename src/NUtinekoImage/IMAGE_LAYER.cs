using UnityEngine;

namespace NUtinekoImage
{
    // 画像の種類
    public enum IMAGE_LAYER
    {
        COLOR,              // 体色
        PATTERN,            // 模様
        MOUTH,              // 口　種類
        EYE,                // 目　パーツ
        EQUIIP,             // 装備種類
        NEKO_PART_ALL = EQUIIP,      // 猫関連パーツ種類
        ALL,                // 種類全て
    }
}
