/*
 * Turns a source entity toward a named anchor on a target entity. LookAtAnchorCalculation finds
 * the anchor on the target and records its position as the parameters' custom look-at position.
 * Unless told to stop there, it also queues a source result. When applied, that result aims the
 * source from its tile toward the anchor, or toward the target's tile if no anchor position was
 * found, and sets this as the source's view direction. It can also refresh the source's
 * perception, and its visualization rotates the source and updates detection.
 */
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{

    public class LookAtAnchorCalculation : AnEntityCalculation
    {
        [UsedImplicitly]
        public LookAtAnchorCalculation()
        {
        }

        public bool OnlyCalculateLookAtPosition { get; set; }

        public string AnchorName { get; set; } = "body";

        public override void ApplyTo(EntityCalculationParameters entityCalculationParameters)
        {
            Vector3D? targetPosition = null;
            if (entityCalculationParameters.Target.TryGetComponent<InteractiveObjectAnchorsComponent>(out var interactiveObjectAnchorsComponent))
            {
                // The first anchor whose name equals AnchorName wins; with no anchors component or
                // no match, the position stays null.
                var anchor = interactiveObjectAnchorsComponent.Anchors.FirstOrDefault(a => a.Name == AnchorName);
                if (anchor != null)
                {
                    targetPosition = anchor.Position.ToVector3D();
                }
            }

            // Assigned even when null, which clears any earlier custom look-at position.
            entityCalculationParameters.CustomLookAtPosition = targetPosition;

            if (!OnlyCalculateLookAtPosition)
            {

                entityCalculationParameters.ResultBuilder.AddSourceResult(
                    new LookAtAnchorCalculationCalculationResult(entityCalculationParameters.Source,
                        entityCalculationParameters.Target, AnchorName, targetPosition));
            }
        }
    }

    public class LookAtAnchorCalculationCalculationResult : ACalculationResult
    {
        private Vector3D? mTargetPosition;
        private readonly Entity mSource;
        private readonly bool mDoUpdatePerception;
        private IntVector2D mDirection;
        private PerceptionResult mPerceptionResult;

        public LookAtAnchorCalculationCalculationResult(Entity source, Entity target, string anchorName, Vector3D? targetPosition, bool doNotUpdatePerception = false) : base(target)
        {
            mSource = source;
            mTargetPosition = targetPosition;
            this.mDoUpdatePerception = !doNotUpdatePerception;
        }

        public override LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            Vector2D targetPosition;

            if (!mTargetPosition.HasValue)
            {
                // With no anchor position, the fallback is the target's grid tile mapped to world
                // coordinates.
                targetPosition = gameworldInstance.RuntimeGrid.MapToWorldCoordinates(Target.GetAgentGridPosition());
            }
            else
            {
                // The 3D anchor position is projected onto the ground plane by taking X and Z.
                targetPosition = new Vector2D(mTargetPosition.Value.X, mTargetPosition.Value.Z);
            }

            var positionComponent = mSource.GetComponent<IPositionComponent>();
            // A source with no position, or one that is dead, despawned, unconscious or in shock,
            // is not turned and its perception is not updated.
            if (positionComponent == null || mSource.IsAgentDeadOrDespawnedOrUnconsciousOrInShock())
                return LogicStateResult.Continue;
            
            var direction = targetPosition - gameworldInstance.RuntimeGrid.MapToWorldCoordinates(positionComponent.GridPosition);
            // Scaling by 10 before truncating to ints keeps part of the fractional direction.
            // Example: source at (2, 3) and anchor at (2.25, 3.5) give (0.25, 0.5), scaled to
            // (2.5, 5) and stored as (2, 5); unscaled, it would truncate to (0, 0).
            direction *= 10;
            mDirection = new IntVector2D((int)direction.X, (int)direction.Y);
            positionComponent.SetViewDirection(mDirection);

            if (mDoUpdatePerception)
            {
                // Perception is updated for the source that turned.
                mPerceptionResult = gameworldInstance.DetectionSystem.UpdatePerception(mSource);
            }

            return LogicStateResult.Continue;
        }

        public override IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory)
        {
            // The rotation is added only for a non-zero direction; the detection update item is
            // always appended with the stored perception result.
            return new VisualizationQueue("")
                .ThenIf(mDirection != IntVector2D.Zero, visualizationItemFactory.CreateRotateToDirectionVisualizationItem(mSource, mDirection))
                .Then(visualizationItemFactory.CreateDetectionSystemUpdateItem(mPerceptionResult));
        }
    }
}
