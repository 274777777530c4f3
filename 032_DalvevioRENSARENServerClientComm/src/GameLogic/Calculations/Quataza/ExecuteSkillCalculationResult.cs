/*
 * Carries a fully resolved skill request: skill id, source, activity context, target cell, target
 * entity, area, and a rule for picking the executing entity. When applied to the logic state, it
 * resolves the executing entity and hands everything to the gameworld's activity system. The
 * calculations in this folder validate their trigger context before constructing it, so this class
 * does no further checking of its inputs.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class ExecuteSkillCalculationResult : ACalculationResult
    {
        /// <summary>
        /// The members take the implicit values 0, 1 and 2, and the calculations cast integers from
        /// the trigger context straight to this enum, so reordering or inserting members changes
        /// what stored numbers mean.
        /// </summary>
        public enum ExecutingEntitySelection
        {
            Automatic,
            SelectedItem,
            Source
        }

        private readonly Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities.Entity mSource;
        private readonly int mSkillId;
        private readonly Gameworld.Trigger.ITriggerActivityContext mTriggerActivityContext;
        private readonly global::RENSAREN.Core.Compatibility.Math.IntVector2D mTargetPosition;
        private readonly int mTargetArea;
        private readonly ExecutingEntitySelection mExecutingEntitySelection;

        public ExecuteSkillCalculationResult(int skillId, global::Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities.Entity source, global::Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger.ITriggerActivityContext triggerActivityContext, global::RENSAREN.Core.Compatibility.Math.IntVector2D targetPosition, global::Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities.Entity target, int targetArea, ExecutingEntitySelection executingEntitySelection)
            : base(target)
        {
            mSource = source;
            mSkillId = skillId;
            mTriggerActivityContext = triggerActivityContext;
            mTargetPosition = targetPosition;
            mTargetArea = targetArea;
            mExecutingEntitySelection = executingEntitySelection;
        }

        public override global::Dalvevio.RENSAREN.ServerClientCommons.Gameworld.LogicStateResult ApplyLogicStateChanges(global::Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities.EntitySystem entitySystem, global::Dalvevio.RENSAREN.ServerClientCommons.Gameworld.IGameworldInstance gameworldInstance)
        {
            global::Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities.Entity executingItem = null;
            // Picks the entity passed to RunActivity as the executing item. Null is passed for
            // Automatic, for a source without a selected-item component, and for any number
            // outside the enum, which is logged first.
            switch (mExecutingEntitySelection)
            {
                case ExecutingEntitySelection.Automatic:
                    executingItem = null;
                    break;
                case ExecutingEntitySelection.SelectedItem:
                    if (mSource.TryGetComponent(out GameLogic.Components.CurrentSelectedItemComponent currentSelectedItemComponent))
                    {
                        executingItem = currentSelectedItemComponent.Entity;
                    }

                    break;
                case ExecutingEntitySelection.Source:
                    executingItem = mSource;
                    break;
                default:
                    global::RENSAREN.Core.Compatibility.Logging.Logger.Default.Error($"{nameof(Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza.ExecuteSkillCalculationResult)}.{nameof(ApplyLogicStateChanges)}(): Unkown {nameof(ExecutingEntitySelection)} {mExecutingEntitySelection}");
                    executingItem = null;
                    break;
            }

            // The activity is started whatever the selection outcome, and Continue is returned no
            // matter what RunActivity does.
            gameworldInstance.ActivitySystem.RunActivity(mSkillId, mTriggerActivityContext, mSource, mTargetPosition, Target, executingItem, mTargetArea);
            return global::Dalvevio.RENSAREN.ServerClientCommons.Gameworld.LogicStateResult.Continue;
        }
    }
}
