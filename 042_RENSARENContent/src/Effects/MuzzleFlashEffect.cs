/*
 * Shows a brief muzzle flash and a smoke puff that grows and fades, then hides both and tells the
 * owning timeline it is done. Execute snaps both objects to the source's muzzle anchor, and
 * OnEnable can start it too; both go through Activate. Update runs one shared timer, turns each
 * part off at its own limit, and ends the effect once the longer limit has passed. Every frame,
 * active or not, it also turns the object toward the first camera.
 */
using System.Linq;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Unity.Timelines.Interfaces;
using RENSAREN.Content.TechArt;

using RENSAREN.UnityCommons.Effects;
using UnityEngine;

namespace RENSAREN.Content.Effects
{
    public class MuzzleFlashEffect : MonoBehaviour, IVisualEffect
    {
        public GameObject MuzzleObject;
        public GameObject SmokeObject;
        public float FlashTime = 0.1f;
        public float SmokeFadeDuration = 2f;
        public float EndScaleFactor = 2f;
        public bool PlayOnEnable;

        private float mCurrentTime;
        private bool mIsEffectActive;
        private Vector3 mInitialSmokeScale;
        private ITimeline mOwningTimeline;
        private Vector3 mStartScale;

        private void Awake()
        {
            // ResetAndDeactivate restores the smoke to the scale captured here.
            mInitialSmokeScale = SmokeObject.transform.localScale;
        }

        private void Update()
        {
            if (mIsEffectActive)
            {
                mCurrentTime += Time.deltaTime;
                // With FlashTime 0.1 and SmokeFadeDuration 2, the effect ends at 2 seconds.
                if (mCurrentTime >= Mathf.Max(FlashTime, SmokeFadeDuration))
                {
                    mIsEffectActive = false;
                    ResetAndDeactivate();
                    if (mOwningTimeline != null)
                        mOwningTimeline.EffectFinished(this);
                }
                if (mCurrentTime >= FlashTime)
                    SetObjectActive(MuzzleObject, false);
                if (mCurrentTime >= SmokeFadeDuration)
                    SetObjectActive(SmokeObject, false);
                else
                    UpdateSmokeScale(mCurrentTime);
            }

            Align();
        }

        private void UpdateSmokeScale(float t)
        {
            // The end scale is EndScaleFactor on each axis, not a multiple of the start scale.
            // With SmokeFadeDuration 2 and t 0.5 the blend is 0.25, so the scale is a quarter of
            // the way to the end and alpha is 0.75.
            SmokeObject.transform.localScale = Vector3.Lerp(mStartScale, new Vector3(EndScaleFactor, EndScaleFactor, EndScaleFactor), t/SmokeFadeDuration);
			Renderer r = SmokeObject.GetComponentsInChildren<Renderer>(true).First();
			r.material.SetFloat("_alpha", Mathf.Lerp(1f, 0f, t / SmokeFadeDuration));
        }

        private void Align()
        {
            Camera c = Camera.allCameras.FirstOrDefaultAotCompatible();
            if (c == 	 null)
            {
                Debug.LogError("No active camera found in scene!");
                return;
            }

            Vector3 target = c.transform.position;
            // Only the x offset survives, so the look point keeps this object's x and takes the
            // camera's y and z. For example, object (5,0,0) and camera (2,3,-10) give the point
            // (5,3,-10).
            Vector3 down = target - transform.position;
            down.z = down.y = 0;
            transform.LookAt(target - down);
        }

        private void OnEnable()
        {
            if (PlayOnEnable)
            {
                Activate();
            }
        }

        public void Execute(ITimeline owningTimeline, object programmingEnvironment)
        {
            mOwningTimeline = owningTimeline;
            VisualActivityParameters parameters = programmingEnvironment.ToParameters();

            GameObject go = parameters.Source.GameObject;
            CharacterAnchorPoints anchors = go.GetComponent<CharacterAnchorPoints>();
            anchors.AlignWithAnchor(MuzzleObject.transform, "anchor_muzzle", true, Vector3.zero);
            anchors.AlignWithAnchor(SmokeObject.transform, "anchor_muzzle", true, Vector3.zero);

            Activate();
        }

        private void Activate()
        {
            mIsEffectActive = true;
            SetObjectActive(MuzzleObject, true);
            SetObjectActive(SmokeObject, true);
            // This is read after activation, so the growth starts from whatever scale the smoke
            // has at this moment.
            mStartScale = SmokeObject.transform.localScale;
        }

        private void SetObjectActive(GameObject go, bool value)
        {
            if (go != null)
                go.SetActive(value);
        }

        public void ResetAndDeactivate()
        {
            mCurrentTime = 0f;
            mIsEffectActive = false;
			Renderer r = SmokeObject.GetComponentsInChildren<Renderer>(true).First();
			// Alpha goes back to opaque so the next play starts visible.
			r.material.SetFloat("_alpha", 1f);
            SetObjectActive(MuzzleObject, false);
            SetObjectActive(SmokeObject, false);
            SmokeObject.transform.localScale = mInitialSmokeScale;
        }
    }
}
