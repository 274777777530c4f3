/*
 * Contract for the Unity-side controller of a battle entity. It exposes sub-controllers for
 * anchors, components, animation events, movement, the animator and the outline. It offers
 * commands for cover, side-stepping, skills, death and ragdoll, aiming, stance, outline and render
 * state. Many commands take an Action callback parameter, often optional with a null default.
 * InitializeLogic hands in the line-of-sight delegate, the audio manager, the Entity and an update
 * dispatcher, and the controller is disposable.
 */
using System;
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Cover;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.Core.Compatibility.Timing;
using RENSAREN.UnityCommons.Animation.Changes;
using RENSAREN.UnityCommons.Audio;
using RENSAREN.UnityCommons.Effects;
using UnityEngine;

namespace RENSAREN.UnityCommons.Animation {
    public interface IUnityEntityController : IDisposable {
        bool Visible { get; set; }

        /// <summary>
        /// Write-only and typed as object, so this contract does not depend on the view's type.
        /// </summary>
        object CharacterView { set; }

        Vector3 ForwardDirection { get; set; }

        Vector3 WorldPosition { get; set; }

        IAnchorController Anchors { get; }
        IUnityComponentCollection Components { get; }
        ICharacterAnimationEvents AnimationEvents { get; }
        IMovementControls MovementControls { get; }
        ICharacterAnimatorController AnimatorController { get; }

        GameObject GameObject { get; }

        ICoverType CurrentCover { get; }

        ICharacterOutline Outline { get; }

        OutlineSetup OutlineSetup { get; set; }

        void UpdateOutline(OutlineSetup setup);
        void RemoveOutline();
        void MoveToLayer(string layerName);
        /// <summary>
        /// By default there is no callback, the look-at direction is set, and the character
        /// crouches.
        /// </summary>
        void MoveIntoCover(ICoverType coverType, Action callback = null, bool setLookAtDirection = true, bool shouldCrouch = true);
        void SetIgnoredAnchors(GameObject gameobject, bool ignoredForTransforms);
        void SetColliders(bool enabled);
        void SetAllColliders(bool enabled);
        void SetVisualState(int newState);
        void StartSkill(int skillId, bool shouldExplicitlyPerformVisible, Action onFinished = null);

        /// <summary>
        /// sideStepDirection is nullable, so callers may pass null instead of a direction; the
        /// remaining flags and the callback have defaults.
        /// </summary>
        void SideStepping(Vector3 sourceCellWorldPosition, Vector3 targetWorldPosition,
            Vector3? sideStepDirection, bool aimAtTarget, bool forceNewSideStepping,
            bool useExplicitSideStepExit, Action onFinished = null, bool isOverwatch = false);
        /// <summary>
        /// Takes the cell position as a Vector3D rather than a Vector3, and the cover type as a
        /// Func that is read on demand. Unlike SideStepping, its onFinished parameter has no
        /// default.
        /// </summary>
        void ReturnFromSideStepping(Vector3D sourceCellPosition,
            Func<ICoverType> coverType, bool alwaysExecuteLeaveSideStep, Action onFinished, bool shouldCrouch);

        void EndSkill(Action onFinished = null);
        void RemoveSideSteppingFlag();
        void StartDieAnimation();
        void SetAttackerDirection(Vector3 force);
        void SetRagdoll(bool active);

        /// <summary>
        /// SetDeactivated and SetActivated both require a callback argument.
        /// </summary>
        void SetDeactivated(Action callback);
        void SetActivated(Action callback);

        void ApplyChange(IUnityCharacterControllerChange change, Action onFinished = null);
        /// <summary>
        /// The parameter is fully qualified because the UnityEngine using directive would otherwise
        /// resolve Color to UnityEngine.Color.
        /// </summary>
        void SetHintColor(RENSAREN.Core.Compatibility.Color hintColor);
        void SetAiming(bool isAiming, Action onFinished);
        void SetUnarmedOverrideLayer(bool active);
        void SetPickable(bool pickable);
        void DisableUnarmedOverrideLayer();
        void RestoreUnarmedOverrideLayer();

        void InitializeLogic(CalculateLineOfSightToPosition calculateLineOfSight,
            IBattleAudioManager audioManager, Entity entity, IUpdateDispatcher updateDispatcher);

        void SetRenderDisabledIfInvisible(bool deactivateRenderers);
        void SetEnragedState(bool isEnraged);
        void InitOutlineController();
        Dictionary<string, Transform> GetTransformLookup();

        void SetMaterialRenderQueue(int renderQueue);
        void SetRecoilSettings(RecoilSettingIds settingId);
        void SetStance(int stance);
        void PublishAudioEvent(string eventName);
        void PauseIdleBarks();
        void ResumeIdleBarks();
        bool ShouldShowAimLine();
        void SetAimingPosition(Vector3 position);
        void AimAtTarget(bool setAiming);
        void CopyFrom(IUnityEntityController characterController);
    }
}
