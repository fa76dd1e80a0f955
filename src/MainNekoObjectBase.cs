/*
 * Abstract base for main-screen cats, holding the speech bubble object, its sprites, a button and
 * the Animator, which subclasses assign. PlayNekoSe does nothing unless overridden.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class MainNekoObjectBase : MonoBehaviour, IMainNekoObject
{
    [SerializeField]
    protected GameObject hukidashi;

    [SerializeField]
	protected Sprite[] hukidashiImage;

    [SerializeField]
	protected Button button;

    public virtual void PlayNekoSe()
    {

    }

    public abstract void SetAnimState();
    /// <summary> 猫を押すときのreaction </summary>
    public abstract void PushNeko();

    protected Animator anim;
}
