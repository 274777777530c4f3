/*
 * Draws a cone-shaped ground projection for an area skill and pulses a highlight color on the
 * characters inside it. Highlight places and scales the projector at the skill source, passes the
 * cone's range, angle and direction to the material, and records the result's target entities.
 * Update then animates the highlight alpha on those entities' skinned mesh renderers on each tick.
 * Clear resets their color and forgets both the entities and the last result. The last result is
 * kept so that repeated Highlight calls with the same result do nothing.
 */
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using RENSAREN.Client.Selection;
using RENSAREN.Client.UserInterface.Setup;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Client.Visualization.Picker.Highlighting;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.Core.Compatibility.Timing;
using RENSAREN.UnityCommons.Utilities;
using System.Collections.Generic;
using UnityEngine;

namespace RENSAREN.Client.Visualization.Picker
{
    public class GroundAreaProjectorHighlighter : APositionHighlighter, IUpdatableSystem
    {
        private const float HIGHLIGHT_DURATION = 1.0f;

        private static readonly TileHighlighterSetup sTilePrefab =
            new TileHighlighterSetup("Prefabs/Map/GroundConeProjection", string.Empty);

        /// <summary>
        /// Fetched once at construction, so every Highlight writes its cone parameters to the same
        /// material.
        /// </summary>
        private readonly Material mMaterial;
        private readonly HashSet<Entity> mAffectedEntities = new HashSet<Entity>();
        private readonly IVisualEntityRegistry mVisualEntityRegistry;
        private readonly IUpdateDispatcher mUpdateDispatcher;
        /// <summary>
        /// The last result handed to Highlight, compared by reference to skip repeated calls.
        /// </summary>
        private ActivityEvaluationResult mEvaluationResult;

        public GroundAreaProjectorHighlighter(IPrefabFactory prefabFactory, IActiveEntity activeEntity,
            IVisualEntityRegistry visualEntityRegistry, IUpdateDispatcher updateDispatcher)
            : base(prefabFactory, activeEntity, sTilePrefab)
        {
            mVisualEntityRegistry = visualEntityRegistry;
            mUpdateDispatcher = updateDispatcher;

            mMaterial = mVisualizationObject.GetComponent<Renderer>().material;
        }

        public override bool Highlight(IRuntimeGrid grid, IntVector2D cellPosition,
            ActivityEvaluationResult activityEvaluationResult)
        {
            // This is the same result as the last call and the projection is already set up, so
            // success is reported without redoing it.
            if (activityEvaluationResult == mEvaluationResult)
            {
                return true;
            }

            // Stored before the base check, so a result the base rejects is also skipped on its
            // next call until Clear runs.
            mEvaluationResult = activityEvaluationResult;

            if (!base.Highlight(grid, cellPosition, activityEvaluationResult))
            {
                return false;
            }

            // The target set is replaced rather than merged, so only entities of the current
            // result pulse.
            mAffectedEntities.Clear();
            mAffectedEntities.AddMany(activityEvaluationResult.TargetWorkspaces.GetTargets());

            // A radius of 3 gives a length of 6, a local scale of (6, 12, 6) and a cone max range
            // of 3.
            float scale = activityEvaluationResult.TargetArea.Radius;
            float length = scale * 2f;
            mVisualizationObject.transform.localScale = new Vector3(length, length * 2f, length);

            IntVector2D pos = activityEvaluationResult.Source.GetAgentGridPosition();
            // The projector sits at the source's cell, raised to that cell's height.
            Vector3 position = grid.MapToWorldCoordinates(pos)
                .ToVector3();
            position.y = grid[pos].Height;
            mVisualizationObject.transform.position = position;

            mMaterial.SetVector("_ConePosition", position);
            mMaterial.SetFloat("_ConeMinRange", 0.0f);
            mMaterial.SetFloat("_ConeMaxRange", scale);
            // The angle arrives in degrees and is converted to radians, so 90 degrees becomes
            // about 1.571.
            mMaterial.SetFloat("_ConeAngle", activityEvaluationResult.TargetArea.ConeAngle * Mathf.Deg2Rad);

            Vector3 dir = (activityEvaluationResult.TargetPosition - pos)
                .Normalize()
                .ToVector3();
            // The direction from source to target position is remapped from the ground plane (x,
            // z) to the shader's (x, y).
            dir = new Vector3(dir.x, dir.z, 0f);
            mMaterial.SetVector("_ConeDirection", dir);

            return true;
        }

        protected override bool SuppressHighlighting(IntVector2D cellPosition,
            ActivityEvaluationResult activityEvaluationResult)
        {
            // The null checks short-circuit first, so SkillWasSuccessful is read only when a last
            // result exists.
            if (mActiveEntity.ActiveSkill.Skill == null
                || mActiveEntity.ActiveSkill.LastMousePositionEvaluatorResult == null
                || !mActiveEntity.ActiveSkill.LastMousePositionEvaluatorResult.SkillWasSuccessful)
            {
                return true;
            }

            // AreaOfEffectVisualization has no ground projection value, so no skill asks for it.
            return true;
        }

        public override void Dispose()
        {
            mUpdateDispatcher.Unregister(this);
        }

        public override void Clear()
        {
            base.Clear();
            // Forgetting the last result lets the next Highlight with the same result set up the
            // projection again.
            mEvaluationResult = null;

            foreach (Entity entity in mAffectedEntities)
            {
                IVisualEntity visualEntity;
                if (!mVisualEntityRegistry.TryGet(entity.Id, out visualEntity))
                {
                    continue;
                }

                SkinnedMeshRenderer skinnedMeshRenderer =
                    visualEntity.CharacterController.GameObject.GetComponentInChildren<SkinnedMeshRenderer>();

                if (skinnedMeshRenderer == null)
                {
                    continue;
                }

                // A zero color removes the pulse that Update applied.
                skinnedMeshRenderer.material.SetColor("_HighlightColor", Vector4.zero);
            }

            mAffectedEntities.Clear();
        }

        public void Update(Core.Compatibility.Time.IDeltaTime delta)
        {
            foreach (Entity entity in mAffectedEntities)
            {
                IVisualEntity visualEntity;
                if (!mVisualEntityRegistry.TryGet(entity.Id, out visualEntity))
                {
                    continue;
                }

                SkinnedMeshRenderer skinnedMeshRenderer =
                    visualEntity.CharacterController.GameObject.GetComponentInChildren<SkinnedMeshRenderer>();

                if (skinnedMeshRenderer == null)
                {
                    continue;
                }

                // PingPong over one second moves t from 0 up to 1 and back, so alpha never exceeds
                // 0.5. At Time.time 1.25, t is 0.75 and alpha is 0.375.
                float t = Mathf.PingPong(Time.time, HIGHLIGHT_DURATION) / HIGHLIGHT_DURATION;
                float alpha = Mathf.Lerp(0.0f, 0.5f, t);
                Color highlightColor = ColorManager.Get(ColorManager.Scheme.EntityHighlightColor);
                highlightColor.a = alpha;
                skinnedMeshRenderer.material.SetColor("_HighlightColor", highlightColor);
            }
        }
    }
}
