/*
 * Passes only when the reaction system, called with 2, finds the target entity more aware than the
 * source and the target's awareness component has a previous state. On success it logs the change
 * and writes that previous state's ID into the source workspace's trigger activity context under
 * StateId. In every other case it fails and writes nothing. Evaluating it therefore changes the
 * shared trigger context.
 */
using Dalvevio.GameLogic.Framework;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Logging;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Conditions.Jan {
    /// <summary>
    /// Condition to check if the source entity was able to raise his awareness level if necessary
    /// </summary>
    public class SourceTryAdaptAwarenessCondition : ASourceCondition {
        public SourceTryAdaptAwarenessCondition() {
        }

        /// <see cref="ICondition{T}" />
        public override bool IsFulfilledBy(ActivityParameters context) {
            return TryAdapt(context);
        }

        private bool TryAdapt(ActivityParameters context) {
            Entity source = context.Source;
            // The target selection entity is passed to the reaction system without a null check.
            Entity targetEntity = context.EntityForTargetSelection;

            AwarenessStateComponent awarenessStateComponent;
            if (context.GameworldInstance.ReactionSystem.IsEntityMoreAwareThen(targetEntity, source, 2)) {
                if (targetEntity.TryGetComponent(out awarenessStateComponent)) {
                    var previousState = awarenessStateComponent.GetPreviousState();
                    if (previousState != null) {
                        string shortName = GameLogicIDs.GetShortPropertyName(awarenessStateComponent.CurrentState.Id);
                        string shortNamePrevious = GameLogicIDs.GetShortPropertyName(previousState.Id);
                        Logger.Debug.Info($"SourceTryAdaptToAwarenessOfTarget(): {source} sees {shortName} of {targetEntity} and sets awareness state to {shortNamePrevious}");
                        // The number stored is the previous state's ID, not the current state that
                        // the log names first.
                        context.SourceWorkspace.TriggerActivityContext.AddNumber(TriggerActivity.ContextEntries.StateId, previousState.Id);

                        return true;
                    }
                }
            }

            return false;
        }
    }
}
