/*
 * Carries everything an effect run needs: entities, camera, positions, context, floating texts,
 * audio and a finish callback. Setters and the constructor are internal, so code outside the
 * assembly fills it through VisualEffectParametersBuilder. InvokeFinishCallback calls the callback
 * and then clears it, so it fires at most once.
 */
using System;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.EntityCalculations.TimelineContext;
using global::RENSAREN.Core.Compatibility.Math;
using global::RENSAREN.UnityCommons.Animation;
using global::RENSAREN.UnityCommons.Audio;
using global::RENSAREN.UnityCommons.Visualization.FloatingTexts;
using global::RENSAREN.UnityCommons.Visualization.JANCamera;
using UnityEngine;

namespace RENSAREN.UnityCommons.Effects {
    public sealed class VisualEffectParameters {
        public IUnityEntityController Source { get; internal set; }

        public IUnityEntityController Target { get; internal set; }

        public IGameCamera ActiveCamera { get; internal set; }


        public IntVector2D TargetGridPosition { get; internal set; }
        public Vector3 TargetWorldPosition { get; internal set; }


        internal Action FinishCallback { get; set; }
        public ITimelineCalculationContext Context { get; internal set; }
        public IntVector2D OriginalTargetGridPosition { get; internal set; }
        public Vector3 OriginalTargetWorldPosition { get; internal set; }
        public IVisualEffectFloatingTexts FloatingTextManager { get; internal set; }
        public IBattleAudioManager AudioManager { get; internal set; }

        /// <summary>
        /// Internal, so external code obtains instances only via the builder.
        /// </summary>
        internal VisualEffectParameters() { }

        /// <summary>
        /// A second call does nothing, because the callback is nulled after the first.
        /// </summary>
        public void InvokeFinishCallback() {
            if (FinishCallback != null) {
                FinishCallback();
            }

            FinishCallback = null;
        }
    }
}
