/*
 * Changes the state of a battle objective held on the environment entity, reading the objective
 * name and target state id from the trigger activity context. The calculation writes both into its
 * own StateName and StateId properties and into a result. When the result's logic state change is
 * applied, it finds the BattleObjectiveStateComponent with a matching InternalName and asks the
 * state system to change it. The matched component is kept on the result, so
 * CreateVisualizationItem can only return an update item after ApplyLogicStateChanges has found
 * it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using FullSerializer;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class ChangeBattleObjectiveStateCalculation : ASharedEntityCalculation
    {
        #region Serialized
        public string StateName { get; set; }
        public int StateId { get; set; }
        #endregion

        [fsIgnore]
        public override IEnumerable<string> RequiredContextEntries
        {
            get
            {
                // Declares the two keys that GenerateCalculationResult reads; the iterator yields
                // them afresh on each enumeration.
                yield return TriggerActivity.ContextEntries.BattleObjectiveStateName;
                yield return TriggerActivity.ContextEntries.BattleObjectiveStateId;
            }
        }

        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
        {
            this.StateName =
                calculationParameters.SourceWorkspace.TriggerActivityContext.GetString(TriggerActivity.ContextEntries
                    .BattleObjectiveStateName);

            this.StateId = GameLogicIDs.BattleObjectiveStates.Invisible;
            // The return value is ignored, so a missing id leaves val at 0, overwriting the
            // Invisible value set just before.
            calculationParameters.SourceWorkspace.TriggerActivityContext.TryGetNumberAsInt(TriggerActivity.ContextEntries.BattleObjectiveStateId, out int val);
            this.StateId = val;

            return new ChangeBattleObjectiveStateCalculationResult(entity, StateName, StateId);
        }
    }

    public class ChangeBattleObjectiveStateCalculationResult : ACalculationResult
    {
        private readonly int mBattleObjectiveStateId;
        private readonly string mBattleObjectiveStateName;
        private BattleObjectiveStateComponent mComponent;

        public ChangeBattleObjectiveStateCalculationResult(Entity target, string battleObjectiveStateName, int battleObjectiveStateId) : base(target)
        {
            this.mBattleObjectiveStateId = battleObjectiveStateId;
            this.mBattleObjectiveStateName = battleObjectiveStateName;
        }

        public override LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            Entity environmentEntity = gameworldInstance.EnvironmentEntity;
            // The first component with a matching name wins; string Equals compares ordinally and
            // case-sensitively, and no match leaves mComponent null.
            this.mComponent = environmentEntity.GetComponents<BattleObjectiveStateComponent>()
                .FirstOrDefault(p => p.InternalName.Equals(this.mBattleObjectiveStateName));

            if (this.mComponent != null)
            {
                gameworldInstance.MetaSystemsContext.StateSystem.ChangeState(environmentEntity, this.mComponent, this.mBattleObjectiveStateId);
            }

            // Continue is returned whether or not a matching objective was found.
            return LogicStateResult.Continue;
        }

        public override IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory)
        {
            // mComponent is null until ApplyLogicStateChanges has run and matched, so calling this
            // earlier, or after a miss, returns null.
            if (this.mComponent != null)
                return visualizationItemFactory.CreateBattleObjectivesStateUpdateVisualizationItem(this.mComponent);

            return null;
        }
    }
}
