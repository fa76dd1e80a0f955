/*
 * Moves a sprite by scrollDirection times scrollSpeed each frame. Once it leaves every camera's
 * view, it is placed right after its partner, so two sprites leapfrog.
 */
using UnityEngine;

public class ScrollBackground : MonoBehaviour {
    private Transform cacheTrans;
    private SpriteRenderer rend;
    public float scrollSpeed { get { return _scrollSpeed; } set { _scrollSpeed = value; } }
    public Vector2 scrollDirection { get { return _scrollDirection; } set { _scrollDirection = value; } }
    public ScrollBackground other { get { return _other; } set { _other = value; } }
    [SerializeField]
    private float _scrollSpeed;
    [SerializeField]
    private Vector2 _scrollDirection;
    [SerializeField]
    private ScrollBackground _other;
    
    void Start() {
        cacheTrans = transform;
        rend = GetComponent<SpriteRenderer>();
    }

    void Update() {
        cacheTrans.position += new Vector3(scrollDirection.x * scrollSpeed,scrollDirection.y * scrollSpeed,0);
    }

    void OnBecameInvisible() {
        // The offset is the texture width in units times the partner's scale; a 1024-pixel texture
        // at 100 pixels per unit and scale 1 lands 10.24 units to the right.
        Vector3 otherPos = other.transform.position + new Vector3((rend.sprite.texture.width / rend.sprite.pixelsPerUnit), 0, 0) * other.transform.localScale.x;
        cacheTrans.position = otherPos;
    }
}
