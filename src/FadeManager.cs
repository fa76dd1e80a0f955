/*
 * Keeps one persistent manager that covers the screen with a black or white texture while a Fade
 * runs. FadeScreen disables the EventSystem and yields a FadeOut, then calls the callback at full
 * cover. It then resets the same Fade as a FadeIn, yields it, re-enables input and clears fade.
 * OnGUI draws only while fade is non-null, using its Current value as alpha.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

public class FadeManager : MonoBehaviour
{
    //--------------------------- CLASS VARIABLE ------------------------------
    //最初だけDontDestoryし、再生中に再度作られることがあれば死ぬように
    private static FadeManager _instance = null;

    //--------------------------- INSTANCE VARIABLE ---------------------------
    //全てのシーンで利用できるように
    private Texture2D fadeTexture; //フェードのテクスチャ
    private Fade fade;

    private EventSystem ev;
    private bool isWhite;

    //--------------------------- PROPATTY ------------------------------------
    public static FadeManager instance
    {
        get
        {
            return _instance;
        }
    }
    /// <summary>
    /// True from FadeScreen's first frame until it clears fade, and start requests made during that
    /// time are dropped.
    /// </summary>
    public bool isFading
    {
        get
        {
            return !(fade == null);
        }
    }
    //--------------------------- INSTANCE FUNCTION ---------------------------
    //新規追加
    private void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(this.gameObject);
            fadeTexture = new Texture2D(32, 32, TextureFormat.RGB24, false);
        }
        else
        {
            Destroy(this.gameObject);
        }
        
    }

    public void StartFade(float fadeTime, System.Action callback)
    {
        isWhite = false;
        if (isFading) return;
        StartCoroutine(FadeScreen(fadeTime, callback));
    }
    public void StartWhiteFade(float fadeTime, System.Action callback)
    {
        //白でフェード
        isWhite = true;
        if (isFading) return;
        StartCoroutine(FadeScreen(fadeTime, callback));
    }

    private IEnumerator FadeScreen(float fadeTime, System.Action callback)
    {
        // Input stays off for both halves, so taps are ignored until the FadeIn ends.
        ev = FindObjectOfType<EventSystem>();

        fade = new Fade(Fade.FadeType.FadeOut, fadeTime);

        ev.enabled = false;
        yield return fade;
        
        // The callback runs once alpha has reached 1, so whatever it changes happens under full
        // cover.
        if (callback != null) callback();


        fade.Reset();
        fade.type = Fade.FadeType.FadeIn;
        yield return fade;
        ev.enabled = true; 

        fade = null;
    }

    private void OnGUI()
    {
        if (!isFading) return;

        if(isWhite) GUI.color = new Color(1.0f, 1.0f, 1.0f, (float)fade.Current);
        else GUI.color = new Color(0.0f, 0.0f, 0.0f, (float)fade.Current);
        GUI.DrawTexture(new Rect(0.0f, 0.0f, Screen.width, Screen.height), fadeTexture);
    }
}
