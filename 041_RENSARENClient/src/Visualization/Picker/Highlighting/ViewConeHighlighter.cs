/*
 * Projects two ground cones, near and far, showing the view cone of an enemy the user points at.
 * Both prefabs are created once, and their material instances are cached. Highlight either clears
 * both cones or sizes, places and orients both from the entity's status values, with angle and
 * ranges pushed to each material as shader parameters. The far cone starts at the near range and
 * ends at the extended range. Dispose destroys both objects.
 */
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.UnityCommons.Extensions;
using UnityEngine;
using RENSAREN.UnityCommons.Utilities;
using RENSAREN.Client.Visualization;

namespace RENSAREN.Client.Visualization.Picker.Highlighting
{
    public class ViewConeHighlighter : IEntityHighlighter
    {
        private static readonly TileHighlighterSetup sNearViewConePrefabSetup = new TileHighlighterSetup(
            "Prefabs/Map/NearViewConeProjection", string.Empty);

        private static readonly TileHighlighterSetup sFarViewConePrefabSetup = new TileHighlighterSetup(
            "Prefabs/Map/FarViewConeProjection", string.Empty);

        /// <summary>
        /// Status ids read from the entity. Both range ids must be present before anything is
        /// drawn.
        /// </summary>
        private const int DefaultViewConeRangeStatusId = 458803;
        private const int ExtendedViewConeRangeStatusId = 458804;
        private const int ViewConeAngleStatusId = 458824;
        private const int SuppressingAwarenessStateId = 1441800;

        private readonly IGameworldInstance mGameworldInstance;

        private readonly GameObject mNearViewCone;
        private readonly GameObject mFarViewCone;
        private readonly Material mNearConeMaterial;
        private readonly Material mFarConeMaterial;

        private ISelection mSelection;
        private ActivityEvaluationResult mActivityResult;

        public ViewConeHighlighter(
            IPrefabFactory prefabFactory,
            IGameworldInstance gameworldInstance)
        {
            mGameworldInstance = gameworldInstance;

            mNearViewCone = prefabFactory.CreateGameObjectFromPrefab(sNearViewConePrefabSetup.Prefab);
            mNearViewCone.name = "NearConeHighlighter";

            mFarViewCone = prefabFactory.CreateGameObjectFromPrefab(sFarViewConePrefabSetup.Prefab);
            mFarViewCone.name = "FarConeHighlighter";

            mNearConeMaterial = mNearViewCone.GetComponent<Renderer>().material;
            mFarConeMaterial = mFarViewCone.GetComponent<Renderer>().material;
        }

        /// <summary>
        /// The cached materials are not destroyed here. Only the two GameObjects are.
        /// </summary>
        public void Dispose()
        {
            Object.Destroy(mNearViewCone);
            Object.Destroy(mFarViewCone);
        }

        public void Clear()
        {
            mActivityResult = null;
            mNearViewCone.SetActive(false);
            mFarViewCone.SetActive(false);
        }

        public void Initialize(ISelection selection)
        {
            mSelection = selection;
        }

        /// <summary>
        /// Any single condition clears the cones. These cover: no entity, a player agent, a busy
        /// UI, a non-enemy, a non-default skill, a missing range status, the given awareness state,
        /// or a dead agent.
        /// </summary>
        private bool SurpressHighlighting(IGenericVisualEntity visualEntity, ActivityEvaluationResult activityEvaluationResult)
        {
            return visualEntity == null
                || visualEntity.Entity.HasComponent<IsPlayerAgentComponent>()
                || mSelection.IsBusy.Value
                || IsEnemy(visualEntity) == false
                || mSelection.ActiveEntity.ActiveSkill.IsDefaultSkillSelected == false
                || visualEntity.Entity.HasStatusValue(DefaultViewConeRangeStatusId) == false
                || visualEntity.Entity.HasStatusValue(ExtendedViewConeRangeStatusId) == false
                || (visualEntity.Entity.HasComponent<AwarenessStateComponent>()
                    && visualEntity.Entity.GetComponent<AwarenessStateComponent>().CurrentState.Id == SuppressingAwarenessStateId)
                || visualEntity.Entity.IsAgentDead();
        }

        private bool IsEnemy(IGenericVisualEntity visualEntity)
        {
            var teamInfoComponent = mGameworldInstance.EnvironmentEntity.GetComponent<TeamInfoComponent>();
            // The player is taken to be the first member of the first player-controller team. With
            // no such team or member, playerEntity is null and IsEnemy returns false, which
            // suppresses the cones.
            var playerEntity = teamInfoComponent.GetAllPlayerControllerTeams()?.FirstOrDefault()?.Members.FirstOrDefault();
            return playerEntity != null && visualEntity != null && teamInfoComponent.AreEnemies(visualEntity.Entity, playerEntity);
        }

        public void Highlight(IGenericVisualEntity visualEntity, ActivityEvaluationResult activityEvaluationResult)
        {
            if (SurpressHighlighting(visualEntity, activityEvaluationResult))
            {
                Clear();
                return;
            }

            Vector3 position = visualEntity.WorldPosition;
            Vector3 lookDirection = visualEntity.LookDirection.Normalize().ToVector3();
            // The look direction's x and z, the horizontal components, are packed into the x and y
            // of the vector sent to the material. Its third component is 0.
            lookDirection = new Vector3(lookDirection.x, lookDirection.z, 0f);

            float coneAngle = visualEntity.Entity.GetStatusValueOrDefault(ViewConeAngleStatusId, 0f);
            float nearConeRange = visualEntity.Entity.GetStatusValueOrDefault(DefaultViewConeRangeStatusId, 0f);

            // The diameter is twice the range, and the Y scale is doubled again. With a near range
            // of 5, the scale is (10, 20, 10).
            float nearDiameter = nearConeRange * 2;
            mNearViewCone.transform.localScale = new Vector3(nearDiameter, nearDiameter * 2, nearDiameter);
            mNearViewCone.transform.position = position;
            mNearConeMaterial.SetVector("_ConePosition", position);
            mNearConeMaterial.SetFloat("_ConeMinRange", 0);
            mNearConeMaterial.SetFloat("_ConeMaxRange", nearConeRange);
            // The status angle is converted from degrees to radians for the shader. For example,
            // 90 becomes about 1.571.
            mNearConeMaterial.SetFloat("_ConeAngle", coneAngle * Mathf.Deg2Rad);
            mNearConeMaterial.SetVector("_ConeDirection", lookDirection);
            mNearViewCone.SetActive(true);

            float farConeRange = visualEntity.Entity.GetStatusValueOrDefault(ExtendedViewConeRangeStatusId, 0f);
            float farDiameter = farConeRange * 2;
            mFarViewCone.transform.localScale = new Vector3(farDiameter, farDiameter * 2, farDiameter);
            mFarViewCone.transform.position = position;
            mFarConeMaterial.SetVector("_ConePosition", position);
            // The far material's minimum is the near range. With ranges 5 and 12, the near cone
            // gets 0 to 5 and the far cone gets 5 to 12.
            mFarConeMaterial.SetFloat("_ConeMinRange", nearConeRange);
            mFarConeMaterial.SetFloat("_ConeMaxRange", farConeRange);
            mFarConeMaterial.SetFloat("_ConeAngle", coneAngle * Mathf.Deg2Rad);
            mFarConeMaterial.SetVector("_ConeDirection", lookDirection);
            mFarViewCone.SetActive(true);
        }
    }
}
