/*
 * Voice choice button that plays the voice named by its key, then records the key as the choice
 * panel's pending selection, stocks its number as the icon and moves the selection frame to
 * itself.
 */
using UnityEngine;

public class UtinekoVoiceButton : MonoBehaviour
{
    [SerializeField] public string key = string.Empty;
    public int number;

    public void Push()
    {
        UtinekoVoiceData utinekoVoice = UtinekoDataManager.Instance.GetUtinekoVoiceData(key);
        AudioManager.instance.PlaySE(utinekoVoice.VoiceName, false);
        ChoiceElementPanel choicePanel = GameObject.FindObjectOfType<ChoiceElementPanel>();
        choicePanel.SaveStringUpdate(key);
        choicePanel.StockIconSprite(number);
        choicePanel.selectButtonKeyStock = key;
        choicePanel.ButtonFrameUpdate(transform);
    }
}
