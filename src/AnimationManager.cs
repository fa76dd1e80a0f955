/*
 * Forwards speed and bool parameter changes to the Animator on the same GameObject. The Animator
 * is cached in Start, so these calls must come after Start has run.
 */
using UnityEngine;

public class AnimationManager : MonoBehaviour {

  private Animator animator;
  public GameObject Sprite;
  // Use this for initialization
  void Start ()
  {
    animator = GetComponent<Animator>();
  }

  public void SetAnimaSpeed(float speed)
  {
    animator.speed = speed;
  }

  public void SetBool(string paramName, bool value)
  {
    animator.SetBool(paramName, value);
  }
}
