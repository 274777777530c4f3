/*
 * Plays a one-shot expanding ring effect at a sound position. Execute sizes and places the object,
 * sets its material up as a full-circle cone and starts the wave. Update then moves the cone's
 * range band outward along WaveCurve over DurationPerCell times Radius seconds and destroys the
 * object when that time is up. OnDestroy then destroys the renderer's materials.
 */
using RENSAREN.UnityCommons.Visualization.Utilities;
using UnityEngine;

namespace RENSAREN.UnityCommons.Visualization
{
    public class FootStepVisualization : MonoBehaviour
    {
        public float DurationPerCell = 0.2f;
        public float WaveWidth = 0.5f;
        public AnimationCurve WaveCurve = new AnimationCurve();
        public int Radius;
        public Vector3 SoundPosition;

        private GameObject mGameObject;
        private Material mMaterial;
        private bool mStarted;
        private float mElapsedTime;

        public void Execute()
        {
            mGameObject = gameObject;
            mMaterial = GetComponent<Renderer>().material;
            // The diameter covers Radius on both sides of the centre, and the Y scale is doubled.
            var scale = Radius * 2f;
            mGameObject.transform.localScale = new Vector3(scale, scale * 2, scale);
            mGameObject.transform.position = SoundPosition;

            mMaterial.SetVector("_ConePosition", SoundPosition);
            // A 360-degree angle in radians makes the cone a full circle. Both ranges start at
            // zero until the first Update sets them.
            mMaterial.SetFloat("_ConeAngle", 360f * Mathf.Deg2Rad);
            mMaterial.SetFloat("_ConeMinRange", 0);
            mMaterial.SetFloat("_ConeMaxRange", 0);
            mMaterial.SetVector("_ConeDirection", Vector3.right);

            mGameObject.SetActive(true);

            mStarted = true;
        }

        private void Update()
        {
            if (!mStarted)
            {
                return;
            }
            mElapsedTime += Time.deltaTime;
            // Example: Radius 5 and DurationPerCell 0.2 give 1 second. At 0.5 s the progression is
            // 0.5, and if the curve returns 0.5 the front is at 2.5, so with WaveWidth 0.5 the
            // band runs from 2.0 to 2.5. Radius 0 gives a duration of 0, so the object is
            // destroyed on the first frame with a positive deltaTime.
            var duration = DurationPerCell*Radius;
            if (mElapsedTime > duration)
            {
                mElapsedTime = 0;
                mStarted = false;
                Dispose();
                return;
            }
            var progression = mElapsedTime/duration;
            var curveValue = WaveCurve.Evaluate(progression);
            var waveFront = Mathf.Lerp(0, Radius, curveValue);

            mMaterial.SetFloat("_ConeMinRange", waveFront - WaveWidth);
            mMaterial.SetFloat("_ConeMaxRange", waveFront);
        }

        private void Dispose()
        {
            Destroy(gameObject);
        }



        private void OnDestroy()
        {
            var renderer = GetComponentInChildren<Renderer>();
            if (null == renderer)
            {
                return;
            }

            foreach (var r in renderer.materials)
            {
                DestroyImmediate(r);
            }
        }
    }
}
