/*
 * Timeline-driven visual effects for Unity. Most classes derive from BaseEffect: EffectExecute
 * reads anchors, targets or the environment and sets up state, then each frame's Update advances a
 * timer while the effect is active and reports completion through OwningTimeline.EffectFinished.
 * The effects tint an anchor's renderer, fly a projectile along a curve, fade a renderer's alpha
 * and push timeline entities along configured paths. There are also two helper components: one
 * hands out this object's materials and one turns an object to face a target. ForcedMovementEffect
 * turns integer movement steps into seconds and drives one behaviour per configuration; the
 * abstract behaviour class does the position interpolation.
 */
using System;
using System.Linq;
using Dalvevio.Core.Compatibility.AoT;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.Unity.Timelines.Interfaces;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld.Timelines;
using RENSAREN.UnityCommons.Interfaces.Visualization;
using UnityEngine;

namespace RENSAREN.Content.Effects
{
    #region using Framework

    using System;

    #endregion

    #region using Unity

    using UnityEngine;

    #endregion

    /// <summary>
    /// Reading renderer.material or renderer.materials gives this renderer its own material
    /// instances, so changes made through the returned materials affect only this object.
    /// </summary>
    public class MaterialProvider : MonoBehaviour
    {
        private bool mLocked;

        public Material GetMaterial()
        {
            return gameObject.renderer.material;
        }
        
        public Material GetFirstMaterialByName(string materialName)
        {
            Material[] materials = gameObject.renderer.materials;
            // Matching uses string.Equals, which is exact and case-sensitive; the result is null
            // when no material has that name.
            return materials.FirstOrDefaultAotCompatible(m => m.name.Equals(materialName));
        }
    }
}

namespace RENSAREN.Content.Effects
{
    /// <summary>
    /// Finds a global anchor by name and ramps a color property on its renderer's material from
    /// startColor to endColor over duration seconds.
    /// </summary>
    class FakePostProcessEffect : BaseEffect
    {
        public string anchorName = "anchor_Aether_PostProcess";
        public string colorParam = "_MainColor";
        public float duration = 1f;
        public Color startColor = new Color(1f, 1f, 1f);
        public Color endColor = new Color(0.29f, 0.46f, 0.58f);

        public bool Activate = true;
        public bool DeactivateOnEnd = false;

        Renderer currentRenderer;
        Color currentColor;
        float timer = 0f;

        protected override void EffectExecute()
        {
            Transform anchor = SourceAnchors.FindGlobalAnchor(anchorName);
            // Anchors without a renderer are skipped. The effect then reports itself finished
            // at once.
            if (anchor.renderer == null)
            {
                Finish();
                return;
            }

            this.currentRenderer = anchor.renderer;

            // If the shader isn't supported on the current hardware, the effect finishes without
            // touching the renderer, and Update also skips it.
            if (currentRenderer.material.shader.isSupported)
            {

                // Activate decides whether the renderer is shown during the effect; when it is
                // false, the start color is still written to the hidden renderer.
                currentRenderer.enabled = Activate;

                currentRenderer.material.SetColor(colorParam, startColor);
                currentColor = startColor;
                timer = 0f;
            }
            else
            {
                Finish();
            }
        }

        void Update()
        {
            // Nothing runs before a renderer has been found, after the effect has finished, or
            // when the shader is unsupported.
            if (currentRenderer == null || !bActive || !currentRenderer.material.shader.isSupported)
                return;

            timer += Time.deltaTime;
            // The lerp starts from the previous frame's color, not from startColor, so the color
            // moves toward endColor faster than linearly. The factor timer/duration reaches 1 once
            // duration has elapsed, so the last frame writes exactly endColor.
            currentColor = Color.Lerp(currentColor, endColor, timer / duration);
            currentRenderer.material.SetColor(colorParam, currentColor);

            // On completion the effect stops updating itself; with DeactivateOnEnd it also hides
            // the renderer it tinted.
            if (timer >= duration)
            {
                if (DeactivateOnEnd)
                    currentRenderer.enabled = false;
                bActive = false;
                OwningTimeline.EffectFinished(this);
            }
        }
    }
}
namespace RENSAREN.Content.Effects
{
    #region using Unity

    using UnityEngine;

    #endregion

    /// <summary>
    /// Each frame turns this transform to face the target; with LookAtCam, the first camera in
    /// Camera.allCameras replaces the target every frame.
    /// </summary>
    public class LookAtEffect : MonoBehaviour
    {
        public bool LookAtCam = true;
        public Transform target;

        private void Update()
        {
            if (LookAtCam)
            {
                var camera = Camera.allCameras.FirstOrDefaultAotCompatible();
                if (camera != null)
                    target = camera.transform;
               
            }

            // Without a target the component disables itself, so it must be re-enabled after a
            // target is assigned.
            if (target == null)
            {
                enabled = false;
                return;
            }
            // Setting forward points the local z axis at the target. If both positions coincide,
            // Vector3.Normalize returns a zero vector.
            transform.forward = Vector3.Normalize(target.transform.position - transform.position);
        }
    }
}
namespace RENSAREN.Content.Effects
{
    #region using Framework

    using System;

    using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld.Timelines;
    using RENSAREN.UnityCommons.Interfaces.Visualization;

    #endregion

    #region using Unity

    using UnityEngine;

    #endregion

    /// <summary>
    /// Moves Projectile from a source anchor to a target point. The flight time comes from distance
    /// and speed, and SpeedCurve maps elapsed time to progress along the path.
    /// </summary>
    public class SimpleProjectileEffect : BaseEffect
    {
        #region Public Properties

        /// <summary>
        /// Scales the flight distance along the same direction; 0.5 stops the projectile halfway to
        /// the target.
        /// </summary>
        public float DistanceModifier = 1f;
        public string TargetAnchor = "anchor_body";
        public Transform Projectile;
        public string SourceAnchor;
        public string TargetLookAtAnchor;


        private Vector3 StartPosition;
        private Vector3 EndPosition;

        /// <summary>
        /// Frames is read only with OverrideWithDuration and is converted at 30 frames per second.
        /// </summary>
        public int Frames = 1;
        public float Mps;
        public bool OverrideWithDuration;


        public AnimationCurve SpeedCurve;

        public bool DisableProjectileOnImpact;
        public bool RevertProjectileOnImpact;

        public Vector3 StartPositionOffset;
        public Vector3 EndPositionOffset;

        public bool ForceCoreCheck;
        public bool MaintainStartHeight;
        #endregion

        #region RuntimeFields

        private Vector3 mLookAtPosition;
        private bool mUseLookAtPosition;
        #endregion

        protected override void EffectExecute()
        {
            if (SourceAnchors == null)
                return;

            StartPosition = SourceAnchors.FindAnchor(SourceAnchor).position + StartPositionOffset;
            // Only an empty TargetAnchor selects the environment's target world position; any
            // other value, including null, is looked up on the target anchors.
            EndPosition = TargetAnchor != string.Empty ? TargetAnchors.FindAnchor(TargetAnchor).position : Environment.TargetWorldPosition.ToVector3();

            // When the main target is a core, the flight aims at the environment's target world
            // position even if an anchor was named.
            if (ForceCoreCheck)
            {
                if (MainTarget != null && MainTarget.IsCore)
                {
                    EndPosition = Environment.TargetWorldPosition.ToVector3();
                }
            }
            EndPosition += EndPositionOffset;

            // Keeps the flight level by giving the end point the start point's height.
            if (MaintainStartHeight)
            {
                EndPosition = new Vector3(EndPosition.x, StartPosition.y, EndPosition.z);
            }

            dist = Vector3.Distance(StartPosition, EndPosition);

            Vector3 distVector = EndPosition - StartPosition;
            distVector.Normalize();

            dist *= DistanceModifier;

            // The end point is rebuilt from the direction and the scaled distance. Example: start
            // (0,0,0), target (10,0,0) and modifier 0.5 give a distance of 5 and an end of
            // (5,0,0).
            EndPosition = StartPosition + distVector * dist;

            if (OverrideWithDuration)
            {
                // Example: 15 frames give 0.5 seconds; a distance of 5 then sets Mps to 10, so
                // length is 0.5 seconds.
                var duration = Frames / 30f;
                Mps = dist / duration;
            }

            // length is the flight time in seconds; Update divides the elapsed time by it.
            length = dist / Mps;


            // An optional look-at anchor makes the projectile keep facing one fixed point instead
            // of its direction of travel.
            if (!String.IsNullOrEmpty(TargetLookAtAnchor))
            {
                var lookat = TargetAnchors.FindAnchor(TargetLookAtAnchor);
                if (lookat != null)
                {
                    mLookAtPosition = TargetAnchors.FindAnchor(TargetLookAtAnchor).position;
                    mUseLookAtPosition = true;
                }
            }
        }

        private float timer;
        private float dist;
        private float length;
        private void Update()
        {
            if (!bActive)
                return;

            timer += Time.deltaTime;

            // timer/length runs from 0 to about 1, and the curve's output becomes the lerp factor,
            // so the curve shapes the easing. Vector3.Lerp clamps the factor to the range 0 to 1.
            float speedValue = SpeedCurve.Evaluate(timer / length);

            Projectile.position = Vector3.Lerp(StartPosition, EndPosition, speedValue);
            if (mUseLookAtPosition)
                Projectile.LookAt(mLookAtPosition);
            else
                Projectile.LookAt(Vector3.Lerp(StartPosition, EndPosition, speedValue + 0.05f));

            // The 0.01-second tolerance ends the flight just short of length. Resetting timer lets
            // a later run start from zero.
            if (timer >= length - 0.01)
            {
                bActive = false;
                OwningTimeline.EffectFinished(this);
                if (DisableProjectileOnImpact)
                    Projectile.gameObject.SetActive(false);
                if (RevertProjectileOnImpact)
                    Projectile.position = StartPosition;
                speedValue = 0f;
                timer = 0f;
            }
        }
    }
}
namespace RENSAREN.Content.Effects
{
    #region using Framework

    using System;


    #endregion

    #region using Unity

    using UnityEngine;

    #endregion

    /// <summary>
    /// Keeps the RGB of the renderer's color at start and lerps only alpha from StartAlpha to
    /// EndAlpha, shaped by BlendCurve, over Duration seconds, writing the result to every material
    /// on the renderer.
    /// </summary>
    public class FadeAlphaEffect : BaseEffect
    {
        public Renderer Renderer;
        public float StartAlpha = 1f;

        public float Duration;
        public float EndAlpha;

        public string OverrideColorParameter = "";
        public AnimationCurve BlendCurve;

        private float mTimeAccum;
        private Color mCol;

        protected override void EffectExecute()
        {
            // Re-enables the component because DeactivateMe disables it, and Update would
            // otherwise never run again.
            enabled = true;
            if (Renderer == null)
            {
                Debug.LogError("No Renderer found on " + name, gameObject);
                DeactivateMe();
            }
            else
            {
                // The color is captured once at start, so only alpha changes afterwards. It comes
                // from the main color or from the named shader property.
                mCol = string.IsNullOrEmpty(OverrideColorParameter)
                           ? Renderer.material.color
                           : Renderer.material.GetColor(OverrideColorParameter);
                mTimeAccum = 0f;
                bActive = true;
            }
        }

        private void Update()
        {
            if (!bActive)
            {
                return;
            }
            mTimeAccum += Time.deltaTime;
            var alpha = Mathf.Lerp(StartAlpha, EndAlpha, BlendCurve.Evaluate(mTimeAccum / Duration));
            var newCol = new Color(mCol.r, mCol.g, mCol.b, alpha);
            // The RGB taken from the first material is written to all materials, so materials with
            // differing colors end up with the same color.
            foreach (var material in Renderer.materials)
            {
                if (string.IsNullOrEmpty(OverrideColorParameter))
                {
                    material.color = newCol;
                }
                else if (Renderer.material.HasProperty(OverrideColorParameter))
                {
                    material.SetColor(OverrideColorParameter, newCol);
                }
                else
                {
                    Debug.LogWarning("OverrideColorParameter does not exiwst for: " + gameObject.name, gameObject);
                }
            }
            // Once Duration has elapsed, DeactivateMe stops updates and reports the finish.
            if (mTimeAccum >= Duration)
            {
                DeactivateMe();
            }
        }

        private void DeactivateMe()
        {
            bActive = false;
            enabled = false;
            OwningTimeline.EffectFinished(this);
        }
    }
}
namespace RENSAREN.Content.Effects
{
    /// <summary>
    /// Chooses which behaviour class InitializeBehaviours builds for each configuration.
    /// </summary>
    public enum MovementType
    {
        Default,
        WithAnimations
    }

    /// <summary>
    /// Gathers ForcedMovementConfiguration components from the environment and keeps only movements
    /// whose VisualizationHint matches. It then drives one behaviour per configuration on a shared
    /// time scale measured in movement steps.
    /// </summary>
    [UsedImplicitly]
    public class ForcedMovementEffect : BaseEffect
    {
        public MovementType MovementType;
        public float Duration = 1f;
        public string VisualizationHint;

        private System.Collections.Generic.List<ForcedMovementConfiguration> mConfigurations;
        private System.Collections.Generic.List<IForcedMovementBehaviour> mBehaviours;

        private int mAbstractDuration;
        private float mCurrentTime;

        private bool mReady;

        protected override void EffectExecute()
        {
            mConfigurations = Environment.Environment.GetComponents<ForcedMovementConfiguration>().ToList();

            if (mConfigurations == null || mConfigurations.Count == 0)
            {
                Exit("No ForcedMovementConfiguration found for ForcedMovementEffect.");
                return;
            }

            // The step count is the highest matching key plus one, across all configurations; a
            // configuration with no match counts as 0. Example: keys {0,1,2} and {1,3} give 4.
            mAbstractDuration = mConfigurations.MaxAotCompatible(c => FilteredMovements(c).Any() ? FilteredMovements(c).MaxAotCompatible(m => m.Key) : 0) + 1;
            // Time starts at the lowest matching step converted to seconds, which skips empty
            // leading steps. Example: step 1, Duration 2 and four steps give 0.5 seconds.
            mCurrentTime = mConfigurations.MinAotCompatible(c => FilteredMovements(c).Any() ? FilteredMovements(c).MinAotCompatible(m => m.Key) : int.MaxValue) * Duration / mAbstractDuration;

            var entities = Environment.Targets.ToList();
            // Each configuration's EntityId must be among the targets, or the dictionary lookup in
            // InitializeBehaviours throws. Duplicate target IDs make ToDictionary throw.
            InitializeBehaviours(entities.ToDictionary(e => e.ID, e => e, new AotCompatibleComparer<int>()));

            mReady = true;
        }

        private System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<int, TimelineEntityMovement>> FilteredMovements(ForcedMovementConfiguration c)
        {
            return c.Movements.Where(m => m.Value.VisualizationHint == VisualizationHint);
        }

        private void InitializeBehaviours(System.Collections.Generic.IDictionary<int, ITimelineEntity> entityDictionary)
        {
            mBehaviours = new System.Collections.Generic.List<IForcedMovementBehaviour>();
            switch (MovementType)
            {
                case MovementType.Default:
                    IterateConfigurations(c => mBehaviours.Add(new DefaultForcedMovementBehaviour(c, entityDictionary[c.EntityId], VisualizationHint)));
                    break;
                case MovementType.WithAnimations:
                    IterateConfigurations(c => mBehaviours.Add(new AnimatedForcedMovementBehaviour(c, entityDictionary[c.EntityId], Environment.Source, OwningTimeline, VisualizationHint)));
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Clears all run state so that the next EffectExecute rebuilds configurations and
        /// behaviours from scratch.
        /// </summary>
        public override void ResetAndDeactivate()
        {
            mCurrentTime = 0f;

            mConfigurations = null;
            mBehaviours = null;

            mReady = false;

            base.ResetAndDeactivate();
        }

        [UsedImplicitly]
        private void Update()
        {
            if (!mReady)
            {
                return;
            }

            mCurrentTime += Time.deltaTime;
            // Converts seconds to steps. Example: 1 second with Duration 2 and four steps gives
            // 2.0.
            var normalizedTime = mCurrentTime / Duration * mAbstractDuration;
            IterateBehaviours(b => b.Update(normalizedTime));

            // The behaviours get a final End call so that entities snap to their end positions
            // even if the last frame fell short; the effect then stops, so it finishes once.
            if (mCurrentTime >= Duration)
            {
                IterateBehaviours(b => b.End());
                mReady = false;
                Exit("");
            }
        }

        private void IterateBehaviours(Action<IForcedMovementBehaviour> action)
        {
            foreach (var behaviour in mBehaviours)
            {
                action(behaviour);
            }
        }

        private void IterateConfigurations(Action<ForcedMovementConfiguration> action)
        {
            foreach (var config in mConfigurations)
            {
                action(config);
            }
        }

        /// <summary>
        /// Reports the finish first and logs a warning only for a non-empty message; the normal end
        /// in Update passes an empty one.
        /// </summary>
        private void Exit(string message)
        {
            OwningTimeline.EffectFinished(this);
            if (!string.IsNullOrEmpty(message))
            {
                RENSAREN.Core.Compability.Logging.Logger.Warning(message);
            }
        }
    }
}
namespace RENSAREN.Content.Effects
{
    using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld.Timelines;
    using RENSAREN.UnityCommons.Interfaces.Visualization;

    /// <summary>
    /// Moves one entity in a straight line from its position at construction to an end position.
    /// The motion is spread over the steps of the movements that match the hint.
    /// </summary>
    abstract class AForcedMovementBehaviour : IForcedMovementBehaviour
    {
        public abstract void Update(float normalizedTime);
        public abstract void End();

        protected readonly ForcedMovementConfiguration Configuration;
        protected readonly ITimelineEntity TimelineEntity;

        protected bool Ended;

        private readonly int mMovementEndTime;
        private readonly int mMovementStartTime;

        /// <summary>
        /// Stays null when no movement matches the hint; both UpdatePosition and EndMovement then
        /// leave the entity alone.
        /// </summary>
        protected Core.Compatibility.Math.Vector2D? EndPosition;
        private readonly Core.Compatibility.Math.Vector2D mStartPosition;
        private readonly Core.Compatibility.Math.Vector2D mForwardVector;

        protected AForcedMovementBehaviour(ForcedMovementConfiguration configuration, ITimelineEntity timelineEntity, string visualizationHint)
        {
            Configuration = configuration;
            TimelineEntity = timelineEntity;

            // Movements keyed by step number, filtered to the behaviour's visualization hint.
            var movements = Configuration.Movements.Where(m => m.Value.VisualizationHint == visualizationHint).ToDictionary(m => m.Key, m => m.Value, new Dalvevio.Core.Compatibility.AoT.AotCompatibleComparer<int>());

            if (movements.Count > 0)
            {
                // The start step is the first key in the dictionary's enumeration order.
                mMovementStartTime = movements.Keys.First();
                var lastIndex = movements.Keys.MaxAotCompatible();
                // The end step is one past the last key, so the last step gets a full unit.
                // Example: keys 1 and 2 give a start of 1 and an end of 3.
                mMovementEndTime = lastIndex + 1;

                // The start position is read at construction, so the entity must already stand
                // where the motion begins.
                mStartPosition = TimelineEntity.GameObject.transform.position.ToVector2D();
                EndPosition = movements[lastIndex].EndPosition;


                // With a fall-down, the motion ends at the latest movement other than the last
                // step, taken from all hints. If there is none, it ends halfway between the start
                // and the last end. Example: start (0,0) and last end (4,2) give (2,1).
                if (Configuration.IncludesFallDown)
                {
                    var moveDowns = Configuration.Movements.Where(kvp => kvp.Key != lastIndex).ToDictionary(m => m.Key, m => m.Value, new Dalvevio.Core.Compatibility.AoT.AotCompatibleComparer<int>());
                    EndPosition = moveDowns.Any() ? moveDowns[moveDowns.Keys.MaxAotCompatible()].EndPosition : (mStartPosition + movements[lastIndex].EndPosition) * 0.5f;
                }

                // Spans the whole path; UpdatePosition scales it by the elapsed fraction.
                mForwardVector = EndPosition.Value - mStartPosition;
            }
        }

        protected void UpdatePosition(float normalizedTime)
        {
            // If EndPosition is null, do not do anything in order to not interfere with other behaviours.
            if (!EndPosition.HasValue)
            {
                return;
            }

            // After the start step and up to the end step, the position is interpolated; example:
            // start 1, end 3 and time 2 give the midpoint. Before the start the entity is
            // untouched, and past the end it is placed at the end position.
            if (normalizedTime > mMovementStartTime && normalizedTime <= mMovementEndTime)
            {
                var normalizedMovementTime = (normalizedTime - mMovementStartTime) / (mMovementEndTime - mMovementStartTime);
                TimelineEntity.GameObject.transform.position = (mStartPosition + normalizedMovementTime * mForwardVector).ToVector3();
            }
            else if (normalizedTime > mMovementEndTime)
            {
                TimelineEntity.GameObject.transform.position = EndPosition.Value.ToVector3();
            }
        }

        /// <summary>
        /// Used for the final End call so that the entity lands exactly on its end position even if
        /// no frame reached the end step.
        /// </summary>
        protected void EndMovement()
        {
            // If EndPosition is null, do not do anything in order to not interfere with other behaviours.
            if (EndPosition.HasValue)
            {
                TimelineEntity.GameObject.transform.position = EndPosition.Value.ToVector3();
            }
        }
    }
}
