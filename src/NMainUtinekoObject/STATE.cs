using UnityEngine;

namespace NMainUtinekoObject
{
    // 猫のステート
    public enum STATE
    {
        SIT,        // 座る
        SLEEP,      // 寝る
    }
}
