/*
 * Animates a short-lived effect: ScaleCurve drives a uniform scale, and ColorCurve's value blends
 * between ColorFrom and ColorTo, written into the named colour properties of every material on
 * TargetRenderer. Each track ends at the time of its curve's last key, and the object destroys
 * itself once both have ended. Start sets both tracks to their start values so the first frame
 * matches time 0.
 */
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;

namespace RENSAREN.UnityCommons.LevelDesignScripts
{
    [IgnoreForCoverage]
    public class MuzzleFlashBehaviour : MonoBehaviour
    {
        public AnimationCurve ColorCurve;
        public Color ColorFrom;
        public Color ColorTo;
        float mColorDuration;
        bool mColorFinished;
        Color mCurrentColor;
        float mScaleDuration;
        bool mScaleFinished;
        float mTimeAccum;
        public AnimationCurve ScaleCurve;
        public string[] TargetParameters;
        public Renderer[] TargetRenderer;

        void Start()
        {
            mTimeAccum = 0;
            mScaleDuration = GetCurveDuration(ScaleCurve);
            mColorDuration = GetCurveDuration(ColorCurve);

            mScaleFinished = false;
            mColorFinished = false;
            transform.localScale = Vector3.one * ScaleCurve.Evaluate(0);
            SetColor(ColorFrom);
        }

        float GetCurveDuration(AnimationCurve curve)
        {
            // Unity keeps curve keys sorted by time, so the last key marks the end of the curve.
            return curve.keys[curve.keys.Length - 1].time;
        }

        // Update is called once per frame
        void Update()
        {
            mTimeAccum += Time.deltaTime;

            if (mScaleFinished == false)
            {
                transform.localScale = Vector3.one * ScaleCurve.Evaluate(mTimeAccum);
                if (mTimeAccum >= mScaleDuration)
                {
                    // Snaps to the curve's end value, since the last frame usually overshoots the
                    // final key time.
                    transform.localScale = Vector3.one * ScaleCurve.Evaluate(mScaleDuration);
                    mScaleFinished = true;
                }
            }

            if (mColorFinished == false)
            {
                // The curve's output is the blend factor, e.g. 0.5 gives the colour halfway
                // between; Color.Lerp clamps it to 0..1.
                mCurrentColor = Color.Lerp(ColorFrom, ColorTo, ColorCurve.Evaluate(mTimeAccum));
                SetColor(mCurrentColor);

                if (mTimeAccum >= mColorDuration)
                {
                    // The colour always ends exactly on ColorTo, whatever the curve's last value
                    // is.
                    SetColor(ColorTo);
                    mColorFinished = true;
                }
            }

            if (mScaleFinished && mColorFinished)
            {
                GameObject.Destroy(gameObject);
            }
        }

        void SetColor(Color color)
        {
            foreach (var renderer in TargetRenderer)
            {
                // renderer.materials yields per-renderer instances, so shared material assets are
                // left unchanged.
                foreach (var mat in renderer.materials)
                {
                    foreach (var parameter in TargetParameters)
                    {
                        mat.SetColor(parameter, color);
                    }
                }
            }
        }
    }
}
