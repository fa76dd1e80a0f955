/*
 * Computes a guard probability percentage from an equipment item's level. It shows the percentage
 * with a max-level suffix only in the Gallery scene, and stores it in NekoParameter when applied.
 * GrowParamater must update nowProbability before either path uses it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ProbabilityGuard : MonoBehaviour,InterfaceParameter
{
    float nowProbability;
    public float GutsDefaultProbability;
    public float AddGutsProbability;
    string paramName = "防御（几率）";

    void Awake()
    {
        
    }
    public string GetParamName()
    {
        return paramName;
    }
    public string GetParamString(string key = "")
    {
        GrowParamater(key);
        string str = GetParamName() + "  " + nowProbability.ToString() + " ％";
        // The AddMaxParamString suffix is appended only when the active scene is named "Gallery".
        if (SceneManager.GetActiveScene().name == "Gallery")
        {
            str = EquipmentDataManager.Instance.AddMaxParamString(str,
                GutsDefaultProbability, AddGutsProbability);
        }
        return str;
    }
    public void AddParamater()
    {
        GrowParamater();

        NekoParameter nekoParam = EquipmentManager.instance.NekoParam;
        nekoParam.SetParamValue(
            NSkillAndParameter.PARAMETER_LIST.PARAM_PROBABILITY_GUARD, nowProbability);
    }

    public void GrowParamater(string key = "")
    {
        if (key == string.Empty)
        {
            key = PlayerDataManager.Instance.equipKey;
        }
        EquipmentData equipData = EquipmentDataManager.Instance.GetEquipmentData(key);
        int count = equipData.Count - 1;
        float upValue = count * AddGutsProbability;
        // For example, default 10 and step 5 at Count 3 give 10 + 2*5 = 20, and Count 1 leaves the
        // default unchanged.
        nowProbability = GutsDefaultProbability + upValue;
    }
}
