/*
 * Holds the Sprite objects for one image layer: a main cat sprite, the sit and sleep poses, an
 * icon, and a free-text element name. It mirrors the pose fields of UtinekoPartsData but keeps
 * Sprite references instead of names. Every field except the layer id can be replaced at runtime.
 */
using UnityEngine;
using UnityEngine.UI;

public class UtinekoSpriteData : MonoBehaviour {
	[SerializeField] private string elementName;
    /// <summary>
    /// This field is set only in the Inspector, because the property has no setter.
    /// </summary>
    [SerializeField]	private NUtinekoImage.IMAGE_LAYER id;
	[SerializeField]	private Sprite nekoSprite = null;
	[SerializeField] private Sprite sit01Sprite = null;
	[SerializeField] private Sprite sit02Sprite = null;
	[SerializeField] private Sprite sleep01Sprite = null;
	[SerializeField] private Sprite sleep02Sprite = null;
	[SerializeField] private Sprite iconSprite = null;

	public string ElementName{
		get{	return elementName;	}
		set{	elementName = value;	}
	}

    public NUtinekoImage.IMAGE_LAYER Id{
        get{	return id;	}
    }

	public Sprite NekoSprite {
		get {
			return nekoSprite;
		}
		set {
			nekoSprite = value;
		}
	}

	public Sprite Sit01Sprite {
		get {
			return sit01Sprite;
		}
		set {
			sit01Sprite = value;
		}
	}

	public Sprite Sit02Sprite {
		get {
			return sit02Sprite;
		}
		set {
			sit02Sprite = value;
		}
	}

	public Sprite Sleep01Sprite {
		get {
			return sleep01Sprite;
		}
		set {
			sleep01Sprite = value;
		}
	}

	public Sprite Sleep02Sprite {
		get {
			return sleep02Sprite;
		}
		set {
			sleep02Sprite = value;
		}
	}

	public Sprite IconSprite {
		get {
			return iconSprite;
		}
		set {
			iconSprite = value;
		}
	}
}
