/*
 * Projects an animated wave onto the ground for skills whose area-of-effect visualization is Wave.
 * Highlight sizes and places the projector at the source agent and passes the cone position, angle
 * and direction to its material. Update, called per frame with the delta time, grows a ring
 * outward and restarts it, using the radius stored by the last Highlight.
 */
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using RENSAREN.Client.Selection;
using RENSAREN.Client.Visualization.Picker.Highlighting;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.Core.Compatibility.Time;
using RENSAREN.Core.Compatibility.Timing;
using RENSAREN.UnityCommons.Utilities;
using UnityEngine;

namespace RENSAREN.Client.Visualization.Picker
{
    public class AreaWaveProjectorHighlighter : APositionHighlighter, IUpdatableSystem
    {
        /// <summary>
        /// Setup for the projector prefab that the base class instantiates as mVisualizationObject.
        /// </summary>
        private static readonly TileHighlighterSetup sTilePrefab = new TileHighlighterSetup("Prefabs/Map/SoundWaveGroundAreaProjector", string.Empty);

        // Duration for the wave to travel one unit
        private const float DURATION_PER_CELL = 0.2f;
        private const float WAVE_WIDTH = 0.5f;

        private readonly IUpdateDispatcher mUpdateDispatcher;
        /// <summary>
        /// Read through Renderer.material, which gives this object its own material instance, so
        /// the shader values set below affect only this projector.
        /// </summary>
        private readonly Material mMaterial;

        private float mElapsedTime = 0.0f;
        private float mElapsedFreezeDuration = 0.0f;
        /// <summary>
        /// Radius of the last highlighted target area; it sets both the cycle length and the wave's
        /// outer limit.
        /// </summary>
        private float mMaxRange;

        public AreaWaveProjectorHighlighter(IPrefabFactory prefabFactory, IActiveEntity activeEntity, IUpdateDispatcher updateDispatcher) 
            : base(prefabFactory, activeEntity, sTilePrefab)
        {
            mUpdateDispatcher = updateDispatcher;
            mMaterial = mVisualizationObject.GetComponent<Renderer>().material;
        }

        public void Update(IDeltaTime delta)
        {
            mElapsedTime += delta.ScaledDeltaTime;
            // One cycle lasts DURATION_PER_CELL times the range. For a range of 5 that is 1
            // second, after which the wave starts again from the source.
            if (mElapsedTime > DURATION_PER_CELL * mMaxRange)
                mElapsedTime = 0.0f;

            float fraction = mElapsedTime / (DURATION_PER_CELL * mMaxRange);
            // Ease-out curve, radius = range * (1 - (1 - fraction)^2). With range 5 and fraction
            // 0.5 the radius is 3.75, so the wave moves fast at first and slows near the edge.
            float radius = Mathf.Lerp(mMaxRange, 0f, Mathf.Pow(1.0f - fraction, 2));
            // The ring spans WAVE_WIDTH behind the front; early in a cycle the inner edge is
            // negative, for example -0.2 at radius 0.3.
            mMaterial.SetFloat("_ConeMinRange", radius - WAVE_WIDTH);
            mMaterial.SetFloat("_ConeMaxRange", radius);
        }

        public override bool Highlight(IRuntimeGrid grid, IntVector2D cellPosition, ActivityEvaluationResult activityEvaluationResult)
        {
            // Nothing is changed if the base class declined to highlight.
            if (!base.Highlight(grid, cellPosition, activityEvaluationResult))
                return false;

            float range = activityEvaluationResult.TargetArea.Radius;
            mMaxRange = range;

            float scale = range * 2.0f;
            // x and z get the diameter and y twice that; a radius of 3 gives (6, 12, 6).
            mVisualizationObject.transform.localScale = new Vector3(scale, scale * 2.0f, scale);

            IntVector2D agentGridPosition = activityEvaluationResult.Source.GetAgentGridPosition();
            Vector3 agentWorldPosition = grid.MapToWorldCoordinates(agentGridPosition).ToVector3();
            // The height comes from the grid cell, so the projector sits on the cell surface.
            agentWorldPosition.y = grid[agentGridPosition].Height;
            mVisualizationObject.transform.position = agentWorldPosition;

            mMaterial.SetVector("_ConePosition", agentWorldPosition);
            // Degrees are converted to radians for the shader.
            mMaterial.SetFloat("_ConeAngle", activityEvaluationResult.TargetArea.ConeAngle * Mathf.Deg2Rad);

            // Normalized direction from the source cell to the target cell. Its x and z components
            // are then moved into x and y with z zeroed, giving the shader a 2D direction on the
            // ground plane.
            Vector3 directionVector = (activityEvaluationResult.TargetPosition - agentGridPosition).Normalize().ToVector3();
            directionVector.Set(directionVector.x, directionVector.z, 0.0f);
            mMaterial.SetVector("_ConeDirection", directionVector);
            return true;
        }

        /// <summary>
        /// Shows only for a successful last evaluation of a skill whose AoE visualization is
        /// Wave.
        /// </summary>
        protected override bool SuppressHighlighting(IntVector2D cellPosition, ActivityEvaluationResult activityEvaluationResult)
        {
            // The null checks come before the success flag, so no null result is read.
            if (mActiveEntity.ActiveSkill.Skill == null || mActiveEntity.ActiveSkill.LastMousePositionEvaluatorResult == null ||
                   !mActiveEntity.ActiveSkill.LastMousePositionEvaluatorResult.SkillWasSuccessful)
                return true;

            return mActiveEntity.ActiveSkill.Skill.Activity.VisualizationFlags.AreaOfEffect !=
                   Dalvevio.RENSAREN.ServerClientCommons.GameLogic.AreaOfEffectVisualization.Wave;
        }

        public override void Dispose()
        {
            mUpdateDispatcher.Unregister(this);
        }
    }
}
