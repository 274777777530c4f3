using UnityEngine;

/// <summary>
/// Animates the intensity of an associated light component. Add to a GameObject with a light component.
/// </summary>
public class LightIntensityAnimator : MonoBehaviour
{
    public float StartIntensity;
    public float EndIntensity;
    public AnimationCurve IntensityCurve;
    public float Duration;

    private float mTimeAccum;

    // Use this for initialization
    void Start()
    {
        light.intensity = StartIntensity;
        mTimeAccum = 0.0f;
    }

    // Update is called once per frame
    void Update()
    {
        // Stops once elapsed time reaches Duration. The curve is sampled on 0..1, e.g. 0.5 s of a
        // 2 s Duration evaluates at 0.25.
        if (mTimeAccum / Duration >= 1.0f)
            return;

        mTimeAccum += Time.deltaTime;

        light.intensity = Mathf.Lerp(StartIntensity, EndIntensity, IntensityCurve.Evaluate(mTimeAccum / Duration));

    }
}
