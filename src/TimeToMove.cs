/*
 * Moves its transform from where it was when enabled to endPosition over time seconds, then
 * disables itself; LarpValue lets another script interpolate a float on the same clock.
 */
using UnityEngine;

public class TimeToMove : MonoBehaviour {

    [SerializeField]
    [Range(0, 10)]
    private float time = 1;

    [SerializeField]
    private Vector3 endPosition;

    [SerializeField]
    private AnimationCurve curve;

    private float startTime;
    private Vector3 startPosition;

    // Use this for initialization
    void OnEnable () {
        // A zero or negative duration jumps straight to the end, which also avoids dividing by
        // time below.
        if (time <= 0)
        {
            transform.position = endPosition;
            enabled = false;
            return;
        }

        startTime = Time.timeSinceLevelLoad;
        startPosition = transform.position;
    }

    // Update is called once per frame
    void Update () {
        
        var diff = Time.timeSinceLevelLoad - startTime;
        if (diff > time)
        {
            transform.position = endPosition;
            enabled = false;
        }

        // Vector3.Lerp clamps rate to 0..1, so the frame that passes time still leaves the
        // transform at endPosition.
        var rate = diff / time;

        transform.position = Vector3.Lerp(startPosition, endPosition,  rate);
        
    }

    public float LarpValue(float value,float start, float end)
    {
        var diff = Time.timeSinceLevelLoad - startTime;
        if (diff > time)
        {
            transform.position = endPosition;
            enabled = false;
        }

        // Mathf.Lerp also clamps, so calls after the duration keep returning end; only OnEnable
        // resets startTime.
        var rate = diff / time;
        value = Mathf.Lerp(start, end, rate);
        return value;
    }

}
