/*
 * Shows stamina as one child object per point up to STAMINA_MAX, switched on or off by
 * CheckStamina in Awake. A Text shows the time to the next recovery when stamina is below the
 * maximum, the surplus as "+n" when it is above, or "0" when it is exactly at the maximum.
 */
using UnityEngine;
using UnityEngine.UI;

public class StaminaGauge : MonoBehaviour {
    private Text text;

    private void Awake () {
        text = GetComponentInChildren<Text>();
        CheckStamina();
    }

    // Update is called once per frame
    void Update() {
        if(StaminaManager.instance.staminaCount < StaminaManager.STAMINA_MAX)
        {
            // One second is added to the remaining time before formatting, e.g. 59.4 s left
            // becomes 60.4.
            float time = (float)(StaminaManager.instance.recoverTime - System.DateTime.Now).TotalSeconds + 1f;
            text.text    = Utility.FloatToTimeText(time);
        }
        else if(StaminaManager.instance.staminaCount > StaminaManager.STAMINA_MAX)
        {
            int overtime = StaminaManager.instance.staminaCount - StaminaManager.STAMINA_MAX;
            text.text    = "+" + overtime;
        }
        else
        {
            text.text    = "0";
        }
    }

    public void CheckStamina()
    {
        Transform parent = this.transform;
        // Needs at least STAMINA_MAX children, and child i is shown when i < staminaCount: 3
        // stamina with a maximum of 5 shows children 0-2 and hides 3-4. It runs only from Awake
        // here; Update changes only the text.
        for (int i = 0; i < StaminaManager.STAMINA_MAX; i++)
        {
            //指定回数分繰り返す
            //スタミナの回数以下かを確かめる
            bool isActive = i < StaminaManager.instance.staminaCount;
            //子要素分true,falseを繰り返す
            parent.GetChild(i).gameObject.SetActive(isActive);
        }
    }
}
