using UnityEngine;

/// <summary>
/// Basic script to scale an object over time. Very basic implementation, meant to be modified to do a variety of things
/// such as fading, moving, etc.
/// </summary>
public class ScaleOverTime : MonoBehaviour
{

    public Vector3 ScaleMin;
    public Vector3 ScaleMax;
    public AnimationCurve ScaleCurve;
    public float ScaleDuration;

    private float mTimeAccum;

    // Use this for initialization
    void Start()
    {
        mTimeAccum = 0.0f;
    }

    // Update is called once per frame
    void Update()
    {
        mTimeAccum += Time.deltaTime; //per second, not relative to game rate

        // Curve input is elapsed seconds over ScaleDuration, e.g. 1.5 s of 3 s gives 0.5. It keeps
        // growing past 1, so the curve decides what happens after that.
        transform.localScale = Vector3.Lerp(ScaleMin, ScaleMax, ScaleCurve.Evaluate((1.0f / ScaleDuration) * mTimeAccum));

    }
}
