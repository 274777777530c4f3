/*
 * Shows a short dotted detection line between a source and a target entity. The target is outlined
 * in a color that depends on its relationship to the player. Execute keeps the finish callback,
 * builds the line from a prefab between the two entities' body anchors, and hands the line to the
 * source's visual entity. A DelayTask on the update dispatcher then reports completion after 0.3
 * seconds. The outline lasts 3 seconds, so it stays visible after the item has finished.
 */
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using RENSAREN.Client.UserInterface.Setup;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.UnityCommons.ResourceLoading;
using RENSAREN.Core.Compatibility.Timing;
using UnityEngine;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons;

namespace RENSAREN.Client.Visualization.Storyboards
{
    public class DetectionLineVisualizationItem : AVisualizationItem
    {
        private const float DURATION = 0.3f;
        private const float TARGET_OUTLINE_DURATION = 3f;

        private readonly Entity mSource;
        private readonly Entity mTarget;
        private readonly IUpdateDispatcher mUpdateDispatcher;
        private readonly IVisualEntityRegistry mVisualEntityRegistry;
        /// <summary>
        /// Captured in Execute so that the delayed Finish can call it after the DelayTask fires.
        /// </summary>
        private System.Action mVisualizationFinishedCallback;
        private readonly EntitySystem mEntitySystem;
        private readonly TeamInfoComponent mTeamInfoComponent;

        public DetectionLineVisualizationItem(Entity source, Entity target, IVisualEntityRegistry visualEntityRegistry, IUpdateDispatcher updateDispatcher, EntitySystem entitySystem, TeamInfoComponent teamInfoComponent)
        {
            mSource = source;
            mTarget = target;
            mVisualEntityRegistry = visualEntityRegistry;
            mUpdateDispatcher = updateDispatcher;
            mEntitySystem = entitySystem;
            mTeamInfoComponent = teamInfoComponent;
        }

        public override void Execute()
        {
            mVisualizationFinishedCallback = GetFinishCallback();
            var lineGameObject = CreateLineRenderer();
            var target = mVisualEntityRegistry.Get<IVisualEntity>(mTarget.Id);
            var source = mVisualEntityRegistry.Get<IVisualEntity>(mSource.Id);
            // The reference party is the first spawned player agent that is not a world-map agent.
            // Without one the line color stays neutral.
            var playerParty = mEntitySystem.Query(p => p.IsPlayerAgent() && !p.IsWorldMapAgent() && p.IsSpawned()).FirstOrDefault();
            string hex = ColorManager.Scheme.DetectionLineNeutral;
            if (playerParty != null)
            {
                var relation = mTeamInfoComponent.RelationshipTo(playerParty, mTarget);
                // Ally and enemy relations get their own color. Every other relationship falls
                // back to neutral.
                hex = relation == Relationship.AllyRelationship ? ColorManager.Scheme.DetectionLineAlly : relation == Relationship.EnemyRelationship ? ColorManager.Scheme.DetectionLineEnemy : ColorManager.Scheme.DetectionLineNeutral;
            }
            target.CharacterController.Outline.Override(ColorManager.Get(hex), TARGET_OUTLINE_DURATION);
            
            source.AddDetectionLine(lineGameObject);

            // The item completes after DURATION, 0.3 s, no matter how long the line or the outline
            // stay visible.
            mUpdateDispatcher.Schedule(new DelayTask(DURATION) {Callback = Finish});
        }
        

        private void Finish()
        {
            mVisualizationFinishedCallback();
        }

        private GameObject CreateLineRenderer()
        {
            var loader = new LocalResourceLoader();
            var prefab = loader.LoadResource<GameObject>("Prefabs/Map/DottedLineRenderer");
            var go = UnityEngine.Object.Instantiate(prefab);
            var renderer = go.GetComponent<LineRenderer>();
            // Exactly two points, target then source, make a single segment.
            renderer.numPositions = 2;
            // Both ends sit on the "body" anchor of each entity's character controller, taken from
            // the positions at creation time.
            var sourceTransform = mVisualEntityRegistry.Get<IVisualEntity>(mSource.Id).CharacterController.Anchors.Get("body");
            var targetTransform = mVisualEntityRegistry.Get<IVisualEntity>(mTarget.Id).CharacterController.Anchors.Get("body");
            renderer.SetPosition(0,targetTransform.position);
            renderer.SetPosition(1,sourceTransform.position);
            return go;
        }
    }
}
