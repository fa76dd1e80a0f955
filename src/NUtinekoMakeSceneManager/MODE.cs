/*
 * Names the stages of the cat-making scene in order.
 */
using UnityEngine;
using NUtinekoImage;                    // ウチネコ画像名前空間
using NClothShop;                       // 服屋名前空間

namespace NUtinekoMakeSceneManager
{
    // 作成シーンのモード
    public enum MODE
    {
        /// <summary>
        /// Counting from 0 makes ELEMENT 1 and END 2.
        /// </summary>
        SILHOUETTE = 0,     // シルエットのモード
        ELEMENT,            // 構成要素のモード
        END,                // ウチネコ作成終了
    }
}
