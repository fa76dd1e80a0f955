/*
 * Waits until FinishAnima sets the finished flag, then hides its own GameObject on a Fire1 press
 * or any touch. OnEnable spawns a copy of originalBlackTexture and clears the flag, so each time
 * the logo is shown, input is ignored until FinishAnima runs again.
 */
using UnityEngine;

public class GameoverLogo : MonoBehaviour {

    private GameManager gameManager;
    private SpriteRenderer spriteRenderer;
    public GameObject originalBlackTexture;
    private BlackTexture cloneBlackTexture;
    private bool isAnimaFinish;

    public float blackTexAlpha;

    private void Awake()
    {
        gameManager = FindObjectOfType<GameManager>();
      
    }

    // Update is called once per frame
    void Update () {

        if (!isAnimaFinish)
        {
            return;
        }

        if (Input.GetButtonDown("Fire1") || Input.touchCount > 0)
        {
            CreateContinueMenu();
            DestroyMySelf();        
        }
    }

    public void DontAcseptInput()
    {
    }

    public void AcseptInput()
    {
    }

    void CreateContinueMenu()
    {
    }

    void DestroyMySelf()
    {
        // Deactivates instead of destroying, so enabling the object again runs OnEnable again.
        gameObject.SetActive(false);
    }

    private void FinishAnima()
    {
        // Not called inside this class. Until it runs, Update returns early every frame.
        isAnimaFinish = true;
    }

    void OnEnable()
    {
        cloneBlackTexture= Instantiate(originalBlackTexture).GetComponent<BlackTexture>();
        isAnimaFinish = false;
    }
}
