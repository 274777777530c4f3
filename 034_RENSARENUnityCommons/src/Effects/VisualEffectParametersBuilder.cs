/*
 * Fluent builder for VisualEffectParameters. The constructor creates one instance, and each With
 * method sets one property, or a grid and world position pair, on it and returns the builder for
 * chaining. Build only fills in a context when none was given and then returns that same instance.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityCalculations.TimelineContext;
using global::RENSAREN.Core.Compatibility.Math;
using global::RENSAREN.UnityCommons.Animation;
using global::RENSAREN.UnityCommons.Audio;
using global::RENSAREN.UnityCommons.Visualization.FloatingTexts;
using global::RENSAREN.UnityCommons.Visualization.JANCamera;
using UnityEngine;

namespace RENSAREN.UnityCommons.Effects {
    public class VisualEffectParametersBuilder {
        /// <summary>
        /// Only one result object exists per builder. Build returns it every time, and With calls
        /// made after Build change parameters already handed out.
        /// </summary>
        private readonly VisualEffectParameters mResult;

        public VisualEffectParametersBuilder() {
            mResult = new VisualEffectParameters();
        }

        public VisualEffectParameters Build() {
            if (mResult.Context == null) {
                // Guarantees a non-null Context, since effects call Context.Get and
                // TryGetParameter without checking it.
                mResult.Context = new TimelineCalculationContext(null);
            }

            return mResult;
        }

        public VisualEffectParametersBuilder WithAudioManager(IBattleAudioManager audioManager) {
            mResult.AudioManager = audioManager;
            return this;
        }

        public VisualEffectParametersBuilder WithSource(IUnityEntityController source) {
            mResult.Source = source;
            return this;
        }

        public VisualEffectParametersBuilder WithTarget(IUnityEntityController target) {
            mResult.Target = target;
            return this;
        }

        /// <summary>
        /// Grid and world positions are set together and are not checked against each other.
        /// </summary>
        public VisualEffectParametersBuilder WithTargetPosition(IntVector2D gridPosition, Vector3 worldPosition) {
            mResult.TargetGridPosition = gridPosition;
            mResult.TargetWorldPosition = worldPosition;
            return this;
        }

        public VisualEffectParametersBuilder WithActiveCamera(IGameCamera actionCam) {
            mResult.ActiveCamera = actionCam;
            return this;
        }

        public VisualEffectParametersBuilder WithContext(ITimelineCalculationContext context) {
            mResult.Context = context;
            return this;
        }

        /// <summary>
        /// The callback is consumed by VisualEffectParameters.InvokeFinishCallback, which clears it
        /// after one call.
        /// </summary>
        public VisualEffectParametersBuilder WithFinishCallback(System.Action callback) {
            mResult.FinishCallback = callback;
            return this;
        }

        /// <summary>
        /// Stored separately from the current target position, so both can differ.
        /// </summary>
        public VisualEffectParametersBuilder WithOriginalTargetPosition(IntVector2D gridPosition, Vector3 worldPosition) {
            mResult.OriginalTargetGridPosition = gridPosition;
            mResult.OriginalTargetWorldPosition = worldPosition;
            return this;
        }

        public VisualEffectParametersBuilder WithFloatingTextManager(IVisualEffectFloatingTexts floatingTextManager) {
            mResult.FloatingTextManager = floatingTextManager;
            return this;
        }
    }
}
