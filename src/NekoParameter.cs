/*
 * Holds a cat's current parameter values and skill flags in arrays indexed by the
 * NSkillAndParameter enums, plus two animator override controllers. Values start at 0 and flags at
 * false until they are set.
 */
using UnityEngine;

public class NekoParameter : MonoBehaviour {
 

	AnimatorOverrideController rideAnim;
	AnimatorOverrideController rideAnimSub;
   
    //パラメーターテーブルとスキルテーブル
    private float[] paramValue = new float [(int)NSkillAndParameter.PARAMETER_LIST.PARAM_ALL];
    /// <summary>
    /// Each array is sized by its enum's ALL member, so every id below that member has a slot.
    /// </summary>
    private bool[] UseSkill = new bool[(int)NSkillAndParameter.SKILL_LIST.SKILL_ALL];

    
    //パラメーターの値を返す
    public float GetParamValue( NSkillAndParameter.PARAMETER_LIST paramID ){
        return paramValue[(int)paramID];
    }

    //パラメーターを格納する
    public void SetParamValue( NSkillAndParameter.PARAMETER_LIST paramID , float value ){
        paramValue[(int)paramID] = value;
    }

    //うちネコアニメーター
    public AnimatorOverrideController RideAnim {
        get{ return rideAnim; }
        set{ rideAnim = value; }
    }
    
    //サブアニメーター
    public AnimatorOverrideController RideAnimSub {
        get{ return rideAnimSub; }
        set{ rideAnimSub = value; }
    }
    
    //スキルが有効かを返す
    public bool IsValidSkill( NSkillAndParameter.SKILL_LIST skillID ){
		
        //配列からスキルテーブルより情報返す
        return UseSkill[(int)skillID];
    }

    //スキルの有効状態を設定する
    public void SetValidStateSkill( NSkillAndParameter.SKILL_LIST skillID , bool isValid ){
		
        //スキルの有効状態をインデックスに格納する
        UseSkill[(int)skillID] = isValid;
    }

	void Awake() {
	}

}//NekoParameter終わり
