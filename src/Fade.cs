/*
 * An IEnumerator that a coroutine yields so the alpha steps once per frame. FadeOut rises from 0
 * to 1 and FadeIn falls from 1 to 0 over fadeTime seconds, and Current exposes the alpha. Calling
 * Reset and changing type lets one instance run both halves.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Fade : IEnumerator
{
    public enum FadeType
    {
        FadeIn,
        FadeOut,
        NoFade
    }

    private float fadeAlpha;

    //Property
    public object Current { get { return fadeAlpha; } }
    public FadeType type { get; set; }

    //constructor
    public Fade(FadeType type, float fadeTime)
    {
        this.type = type;
        this.fadeTime = fadeTime;
    }


    // IEnumerator
    public bool MoveNext()
    {
        switch (type)
        {
            case FadeType.FadeIn:
                fadeAlpha = Mathf.Lerp(1f, 0f, currentTime / fadeTime);
                break;
            case FadeType.FadeOut:
                fadeAlpha = Mathf.Lerp(0f, 1f, currentTime / fadeTime);
                break;
            case FadeType.NoFade:
                return false;
        }
        currentTime += Time.deltaTime;
        // With fadeTime 1 and deltaTime 0.25, FadeOut alpha goes 0, .25, .5, .75, 1, and the fifth
        // call returns false.
        return !IsDone();
    }
    public void Reset()
    {
        fadeAlpha = 0f;
        currentTime = 0f;
    }
    //fade
    private float currentTime;
    private float fadeTime;
    public bool IsDone()
    {
        return currentTime > fadeTime;
    }
}
