/*
 * Frames a skill between its source and its target for skills whose CameraMovement is
 * CenterBetweenActors. Grid positions of both actors are mapped to world space through the runtime
 * grid. The camera is projected onto the world midpoint, and both actors are tested against the
 * EDGE border. If both are visible, the camera moves to the midpoint; otherwise it moves to the
 * target's world position. Both moves are interruptible, use an early-exit value of 1 and report
 * completion through the finish callback. Any other CameraMovement value leaves the camera
 * untouched.
 */
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using RENSAREN.Core.Compatibility.Math;
using UnityEngine;
using Vector2 = UnityEngine.Vector2;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Camera;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using RENSAREN.UnityCommons.Visualization.JANCamera;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;

namespace RENSAREN.Client.Visualization.Storyboards
{

    /// <summary>
    /// Moves the camera in the middle of the skills source an target (if skill has CameraMovement CenterBetweenActors)
    /// </summary>
    public class CameraSkillExecutionVisualizationItem : AVisualizationItem
    {
        private readonly IRuntimeGrid mGrid;
        private readonly Activity mSkill;
        private readonly Entity mSource;
        private readonly Entity mTarget;
        private readonly IUnityCameraController mUnityCameraController;
        private readonly CameraTargetPositionVerifyer mVerifyer;
        /// <summary>
        /// Not readonly, because Execute overwrites it with the target entity's live grid position
        /// when a target entity exists.
        /// </summary>
        private IntVector2D mTargetPosition;
		
        public CameraSkillExecutionVisualizationItem(IRuntimeGrid grid, IUnityCameraController unityCameraController, Activity skill, Entity source, Entity target, IntVector2D targetPosition)
        {
            mUnityCameraController = unityCameraController;
            mSkill = skill;
            mSource = source;
            mTargetPosition = targetPosition;
            mTarget = target;
            mGrid = grid;
            mVerifyer = new CameraTargetPositionVerifyer(mUnityCameraController);
        }

        public override void Execute()
        {
	        // No skill means no camera work at all.
	        if (mSkill == null)
	        {
		        return;
	        }
            // The constructor's targetPosition is used only when no target entity was given.
            // Otherwise the entity's position at execution time replaces it, because the stored
            // value may be out of date by then.
            if (mTarget != null)
            {
                mTargetPosition = mTarget.GetAgentGridPosition();    
            }

            // Only CenterBetweenActors starts a move. For any other mode Execute returns without
            // touching the camera.
            if (mSkill.CameraMovement == CameraMovement.CenterBetweenActors)
            {
                var sourcePosition = mSource.GetAgentGridPosition();
                // Midpoint in world space, halfway between the world positions of source and target.
                Vector2D offset = mGrid.MapToWorldCoordinates(mTargetPosition) - mGrid.MapToWorldCoordinates(sourcePosition);
                // Example: source at world (0,0) and target at world (10,4) give an offset of
                // (10,4), so the midpoint is (0,0) + (5,2) = (5,2).
                Vector2D midPosition = mGrid.MapToWorldCoordinates(sourcePosition) + (offset * 0.5f); 
                var target = new Vector2(midPosition.X,midPosition.Y);
                // Visibility is tested on world coordinates, like the move target above.
                Vector2D desiredPos = mGrid.MapToWorldCoordinates(mTargetPosition);
                Vector2D desiredPosSource = mGrid.MapToWorldCoordinates(sourcePosition);
                var midWorldPosition = mUnityCameraController.ConvertToVector3(target);
                //Only needed for correct Constraints moving mSkill skills target as well to get a good middle position
                mUnityCameraController.CameraComponent.ProjectToPosition(midWorldPosition);
                // Both actors must lie inside the EDGE border for the midpoint to be used. If
                // either is outside, the code below moves to the target alone.
                if (mVerifyer.IsWorldPositionVisible(desiredPos, ScreenBorder.EDGE)
                    && mVerifyer.IsWorldPositionVisible(desiredPosSource, ScreenBorder.EDGE))
                {
                    mUnityCameraController.MoveToTarget(target, GameCameraUnityComponent.CameraConfiguration.PositionTransitionTime, true, GetFinishCallback(), 1f);
                    return;
                }
                // Fallback when the midpoint cannot show both actors: the camera centres on the
                // target's world position, which is desiredPos.
                var intermediatePosition = new Vector2(desiredPos.X, desiredPos.Y);
                mUnityCameraController.MoveToTarget(intermediatePosition, GameCameraUnityComponent.CameraConfiguration.PositionTransitionTime, true, GetFinishCallback(), 1f);
            }
        }
	    
        public override string ToString()
        {
            return string.Format("{0}(skill: {1}, source: {2}, targetPosition: {3}, target: {4})", 
                                nameof(CameraSkillExecutionVisualizationItem), mSkill, mSource, mTargetPosition, mTarget);
        }
    }
}
