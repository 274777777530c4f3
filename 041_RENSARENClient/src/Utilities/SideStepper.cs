/*
 * Moves a visual entity's character controller into and out of side-stepping. SideStep asks the
 * line-of-sight evaluator for a side-step result toward the target and hands both grid positions,
 * converted to world vectors, plus the optional step direction to the controller.
 * LeaveSideStepping writes the visual look direction back into the position component and returns
 * the controller to the entity's cell, with cover evaluated through a callback.
 */
using System;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Cover;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using RENSAREN.Client.Visualization;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.UnityCommons.Utilities;
using UnityEngine;

namespace RENSAREN.Client.Utilities
{
    /// <summary>
    /// Helper class to abstract the SideStep methods.
    /// </summary>
    public static class SideStepper
    {
        /// <summary>
        /// Starts side stepping, given all necessary parameters.
        /// </summary>
        /// <param name="runtimeGrid"></param>
        /// <param name="lineOfSightEvaluator"></param>
        /// <param name="visualEntity"></param>
        /// <param name="targetEntity"></param>
        /// <param name="skill"></param>
        public static void SideStep(IRuntimeGrid runtimeGrid, ILineOfSightEvaluator lineOfSightEvaluator, IVisualEntity visualEntity, Entity targetEntity, SkillDefinition skill)
        {
            // A null skill or visual entity means there is nothing to animate.
            if (skill == null || visualEntity == null)
            {
                return;
            }

            var sideSteppingFlags = skill.Activity.VisualizationFlags.SideStepping;
            // Only skills whose visualization flags request side-stepping in the preview move the
            // character.
            if (sideSteppingFlags.SideStepInSkillPreview)
            {
                // A null result still leads to the controller call below, just without a side-step
                // direction.
                var sideSteppingResult =
                    lineOfSightEvaluator.EntitySeesEntityWithSideSteppingDetailed(
                        visualEntity.Entity, targetEntity);

                var sideSteppingTargetLocation = LosWorldPosition.PositionToVector3D(targetEntity.GetAgentGridPosition(), runtimeGrid, targetEntity);
                var sideSteppingEntityLocation = LosWorldPosition.PositionToVector3D(visualEntity.Entity.GetAgentGridPosition(), runtimeGrid, visualEntity.Entity);

                visualEntity.CharacterController.SideStepping(
                    sideSteppingEntityLocation.ToVector3(),
                    sideSteppingTargetLocation.ToVector3(),
                    sideSteppingResult != null ? new Vector3?((sideSteppingResult.SideStepDirection.ToVector3D()).ToVector3()) : null,
                    sideSteppingFlags.AimAtTarget,
                    false,
                    false,
                    null,
                    false);
            }
        }

        /// <summary>
        /// Makes the entity leave side stepping and aim towards the look direction of the component, up to cover.
        /// </summary>
        /// <param name="runtimeGrid"></param>
        /// <param name="coverEvaluator"></param>
        /// <param name="visualEntity"></param>
        public static void LeaveSideStepping(IRuntimeGrid runtimeGrid, ICoverEvaluator coverEvaluator, IVisualEntity visualEntity)
        {
            if (visualEntity == null)
            {
                return;
            }

            IPositionComponent positionComponent;
            if (visualEntity.Entity.TryGetComponent(out positionComponent))
            {
                // The return location is the component's grid cell at height zero.
                var entityLocation = LosWorldPosition.PositionToVector3D(EntityHeight.Zero, positionComponent.GridPosition, runtimeGrid);
                PositionComponent positionComponentConcrete;
                // The view direction is stored only when the concrete PositionComponent is
                // present; the return movement happens either way.
                if (visualEntity.Entity.TryGetComponent(out positionComponentConcrete))
                {
                    // Converts the float look direction to an integer vector scaled by ten, so
                    // (0.71, -0.71) becomes (7, -7); Math.Round's default rounding turns 0.25
                    // (2.5) into 2.
                    var lookDirection = new IntVector2D((int)Math.Round(visualEntity.LookDirection.X * 10), (int)Math.Round(visualEntity.LookDirection.Y * 10));
                    positionComponentConcrete.SetViewDirection(lookDirection);    
                }
                
                // Cover is passed as a callback, so it is evaluated when the controller invokes it
                // rather than at this call.
                visualEntity.CharacterController.ReturnFromSideStepping(entityLocation, () => GetCoverType(coverEvaluator, visualEntity.Entity), false, null, true);    
            }
        }

        private static ICoverType GetCoverType(ICoverEvaluator coverEvaluator, Entity entity)
        {
            return coverEvaluator.EvaluateCover(entity);
        }
    }
}
