/*
 * Holds an affliction id and a flag for deactivated components, and turns each entity into a
 * removal result built from them. The second type adds or updates afflictions by id. It looks up
 * the target's active affliction state components with that id, then either asks the affliction
 * system to add the affliction or sets the state of every match, and returns Continue in both
 * cases.
 */
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;

 namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class RemoveAfflictionsWithIdCalculation : ASharedEntityCalculation
    {
        public int AfflictionId { get; set; }
        public bool IncludeInactiveComponents { get; set; }

        [UsedImplicitly]
        public RemoveAfflictionsWithIdCalculation()
        {
        }

        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters,
            Entity entity)
        {
            return new RemoveAfflictionsWithIdCalculationResult(entity, AfflictionId, IncludeInactiveComponents);
        }
    }

    public class AddOrSetAfflictionStateWithIdCalculationResult : ACalculationResult
    {
        private readonly int mId;
        private readonly int mStateId;

        public AddOrSetAfflictionStateWithIdCalculationResult(Entity target, int id, int state) : base(target)
        {
            mId = id;
            mStateId = state;
        }

        public override LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem,
            IGameworldInstance gameworldInstance)
        {
            LogicStateResult logicStateResult = new LogicStateResult()
            {
                Result = ControlFlowResult.Continue
            };

            // Materialized with ToList, so the set of matches is fixed before any affliction
            // system call runs.
            var afflictions = Target.GetComponents<AfflictionStateComponent>()
                .Where((aff) => aff.AfflictionId == mId).ToList();

            if (!afflictions.Any())
            {
                // When nothing matches, only the id is passed, so mStateId plays no part on this
                // path.
                gameworldInstance.AfflictionSystem.Add(Target, mId);
            }
            else
            {
                // Duplicates are all updated: two matching components both receive mStateId.
                foreach (var affliction in afflictions)
                {
                    gameworldInstance.AfflictionSystem.SetState(Target, affliction, mStateId);
                }
            }

            return logicStateResult;
        }
    }
}
