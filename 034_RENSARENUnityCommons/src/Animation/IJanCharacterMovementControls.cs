/*
 * Extends IMovementControls with path movement. MovePath takes locomotion parameters and a list of
 * CharacterPathPosition entries. StartMovement and ResumeMove begin or continue a move, and
 * EnteringLastMovementTile and MovementFinished cover the end of the path, the latter with the
 * final EvaluatedPathPosition and a crouch-update flag. SpecialTransition moves to a target
 * position using intro and outro height differences and a HeightConquerType, and is given a
 * callback.
 */
using System;
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion;
using UnityEngine;

namespace RENSAREN.UnityCommons.Animation {
    public interface IJanCharacterMovementControls : IMovementControls {
        void MovePath(ILocomotionParameters locomotionParameters, IList<CharacterPathPosition> positions);
        void ResumeMove();
        void MovementFinished(EvaluatedPathPosition finalEntry, bool updateCrouched);
        /// <summary>
        /// Takes the evaluated properties of the next path position and a flag that marks it as a
        /// special animation.
        /// </summary>
        void SetNextPositionProperties(EvaluatedPathPosition.EvaluatedProperties properties, bool isSpecialAnimation);

        void SpecialTransition(Vector3 targetPosition, float introHeightDiff, float outroHeightDiff,
            HeightConquerType heightConquerType, Action callback);

        /// <summary>
        /// The Disable and Restore pair for the unarmed override layer also appears on
        /// IUnityEntityController.
        /// </summary>
        void DisableUnarmedOverrideLayer();
        void RestoreUnarmedOverrideLayer();
        void EnteringLastMovementTile();
        void StartMovement(ILocomotionParameters locomotionParameters);
        /// <summary>
        /// allowTweening lets the caller choose whether the speed may be tweened or must be set
        /// directly.
        /// </summary>
        void SetAnimatorSpeed(float animatorSpeed, bool allowTweening);
        void UpdateStepAudioParameters(ILocomotionParameters locomotionParameters);
    }
}
