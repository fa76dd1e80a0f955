using UnityEngine;

public class NekoAnimaState : MonoBehaviour
{

    // Animator 갱신
	private Animator animator;
    private Animator animatorSub;

    // 猫キャラクターの画像座標 정보
    public GameObject nekoSprite;

    // Use this for initialization
    void Start ()
    {
        // 猫キャラクターのAnimator 정보 얻기
        animator = nekoSprite.GetComponent<Animator>() ;
        }

    // 게임의 속도에 맞추어 애니매이션의 속도를 변경하는 함수
    public void SetAnimaSpeed( float speed )
    {
        animator.speed = speed;

    }

    // 애니매이션의 파라미터를 변경하는 함수
    public void SetBool( string paramName, bool value )
    {
        animator.SetBool( paramName, value );
    }
}
