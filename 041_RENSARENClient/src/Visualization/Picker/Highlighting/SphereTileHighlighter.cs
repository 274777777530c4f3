/*
 * Shows a sphere-shaped area-of-effect preview at the hovered cell and pulses a highlight on the
 * entities the skill would hit. Highlight scales and places a ground projection object, passes
 * cone parameters to its material, and records the evaluated targets in a set. Update, meant to be
 * driven through the update dispatcher, animates the highlight alpha on each recorded entity's
 * skinned mesh, while Clear zeroes those colors and empties the set. Highlighting is suppressed
 * unless the evaluation succeeded and the active skill's flags mark its area of effect as a
 * sphere.
 */
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using RENSAREN.Client.Selection;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.Core.Compatibility.Time;
using RENSAREN.Core.Compatibility.Timing;
using RENSAREN.UnityCommons.Utilities;
using System.Collections.Generic;
using UnityEngine;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;

namespace RENSAREN.Client.Visualization.Picker.Highlighting
{
    using AreaOfEffectVisualization = Dalvevio.RENSAREN.ServerClientCommons.GameLogic.AreaOfEffectVisualization;
    public class SphereTileHighlighter : APositionHighlighter, IUpdatableSystem
    {
        /// <summary>
        /// Shared setup passed to the base class, naming the ground projection prefab path and an
        /// empty tooltip text.
        /// </summary>
        private static readonly TileHighlighterSetup sSphereAtCellPrefab = new TileHighlighterSetup("Prefabs/Map/GroundConeProjection", string.Empty);

        private readonly IVisualEntityRegistry                   mVisualEntityRegistry;
        /// <summary>
        /// Entities animated by Update; filled by Highlight and emptied by Clear. Being a set, it
        /// tints each target once even if it is listed twice.
        /// </summary>
        private readonly HashSet<Entity>                         mAffectedEntities = new HashSet<Entity>();
        private readonly IUpdateDispatcher                       mUpdateDispatcher;
        private readonly Material                                mMaterial;

        /// <summary>
        /// Length in seconds of one half of the pulse: PingPong rises from 0 to this value and
        /// falls back.
        /// </summary>
        private const float HIGHLIGHT_DURATION = 1f;

        public SphereTileHighlighter(IPrefabFactory            prefabFactory,
                                     IActiveEntity             activeEntity,
                                     IVisualEntityRegistry     visualEntityRegistry,
                                     IUpdateDispatcher         updateDispatcher)
            : base(prefabFactory, activeEntity, sSphereAtCellPrefab) {
            mVisualEntityRegistry = visualEntityRegistry;
            mUpdateDispatcher       = updateDispatcher;
            // Reading Renderer.material gives this renderer its own material instance, so the
            // shader values set in Highlight affect only this projection object.
            mMaterial               = mVisualizationObject.GetComponent<Renderer>().material;
        }

        public override bool Highlight(IRuntimeGrid grid, IntVector2D cellPosition, ActivityEvaluationResult activityEvaluationResult) {
            // When the base class declines the cell, no targets are recorded and the projection is
            // not moved or rescaled.
            if (!base.Highlight(grid, cellPosition, activityEvaluationResult)) return false;

            // The recorded targets are replaced with the current evaluation's targets.
            mAffectedEntities.Clear();
            mAffectedEntities.AddMany(activityEvaluationResult.TargetWorkspaces.GetTargets());

            float distance            = activityEvaluationResult.TargetArea.Radius;
            // The horizontal scale is the diameter, twice the radius, and the vertical scale twice
            // that. For example, radius 3 gives a scale of (6, 12, 6).
            float effectDistance      = distance * 2;
            mVisualizationObject.transform.localScale = new Vector3(effectDistance, effectDistance * 2, effectDistance);

            Vector3 position          = grid.MapToWorldCoordinates(cellPosition).ToVector3();
            // The y coordinate is taken from the grid cell's height, so the projection sits at
            // that cell's ground level.
            position.y                = grid[cellPosition].Height;
            mVisualizationObject.transform.position = position;

            mMaterial.SetVector("_ConePosition", position);
            mMaterial.SetFloat("_ConeMinRange", 0.0f);
            mMaterial.SetFloat("_ConeMaxRange", distance);
            // The cone angle is given in degrees and converted to radians for the shader, so 90
            // becomes about 1.571.
            mMaterial.SetFloat("_ConeAngle", activityEvaluationResult.TargetArea.ConeAngle * Mathf.Deg2Rad);
            mMaterial.SetVector("_ConeDirection", Vector3.right);

            return true;
        }

        protected override bool SuppressHighlighting(IntVector2D cellPosition, ActivityEvaluationResult activityEvaluationResult) {
            // A failed evaluation suppresses at once; a null evaluation falls through to the
            // checks below.
            if (activityEvaluationResult != null
                && !activityEvaluationResult.SkillWasSuccessful) return true;

            // Check cone
            if (mActiveEntity == null
                || mActiveEntity.ActiveSkill == null
                || mActiveEntity.ActiveSkill.Skill == null
                || mActiveEntity.ActiveSkill.Skill.Activity.VisualizationFlags.AreaOfEffect != AreaOfEffectVisualization.Sphere) {
                return true;
            }

            // Using last evaluator result could result in ActiveSkill with mismatching target locations recalculated every time target position updates.
            ActivityEvaluationResult lastResult = mActiveEntity.ActiveSkill.LastMousePositionEvaluatorResult ??
                                               mActiveEntity.ActiveSkill.EvaluateTargetPosition(cellPosition, null);
            // Suppressed when neither the stored nor the freshly evaluated result exists.
            if (lastResult == null) return true;

            // Returns true when the chosen result failed or the skill's area of effect is not a
            // sphere.
            return !lastResult.SkillWasSuccessful || mActiveEntity.ActiveSkill.Skill.Activity.VisualizationFlags.AreaOfEffect != AreaOfEffectVisualization.Sphere;
        }

        public override void Dispose() {
            base.Dispose();
            // Unregistering from the dispatcher stops further Update calls after disposal.
            mUpdateDispatcher.Unregister(this);
        }

        public override void Clear() {
            base.Clear();

            // For each recorded entity still in the registry, the first skinned mesh in its
            // hierarchy has its highlight color set to all zeros; entities without one are
            // skipped.
            foreach (Entity affectedEntity in mAffectedEntities) {

                IVisualEntity visualEntity;
                if (!mVisualEntityRegistry.TryGet(affectedEntity.Id, out visualEntity)) {
                    continue;
                }
                SkinnedMeshRenderer skinnedEffectMeshRenderer = visualEntity.CharacterController.GameObject.GetComponentInChildren<SkinnedMeshRenderer>();
                if (skinnedEffectMeshRenderer == null) continue;

                skinnedEffectMeshRenderer.material.SetColor("_HighlightColor", Vector4.zero);
            }
            mAffectedEntities.Clear();
        }

        public void Update(IDeltaTime delta) {
            foreach (Entity affectedEntity in mAffectedEntities) {
                IVisualEntity visualEntity;
                if (!mVisualEntityRegistry.TryGet(affectedEntity.Id, out visualEntity)) {
                    continue;
                }
                SkinnedMeshRenderer skinnedEffectMeshRenderer = visualEntity.CharacterController.GameObject.GetComponentInChildren<SkinnedMeshRenderer>();
                if (skinnedEffectMeshRenderer == null) continue;

                // Dividing PingPong by the duration gives 0 to 1, which is mapped to an alpha from
                // 0 to 0.5. For example, at Time.time 1.5 PingPong yields 0.5, so the alpha is
                // 0.25.
                float pinpong = Mathf.PingPong(Time.time, HIGHLIGHT_DURATION) / HIGHLIGHT_DURATION;
                float lerpColor = Mathf.Lerp(0, 0.5f, pinpong);

                // The base color is read from the color scheme on every update, and only its alpha
                // is animated.
                Color color = Client.UserInterface.Setup.ColorManager.Get(Client.UserInterface.Setup.ColorManager.Scheme.EntityHighlightColor);
                color.a = lerpColor;
                skinnedEffectMeshRenderer.material.SetColor("_HighlightColor", color);
            }
        }
    }
}
