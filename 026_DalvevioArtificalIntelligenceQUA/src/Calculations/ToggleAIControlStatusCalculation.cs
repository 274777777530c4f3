/*
 * Shared entity calculation that flips whether an entity is AI controlled. It reads the current
 * flag from the entity's ControlComponent and emits a result carrying the inverted value.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Calculations
{
    public class ToggleAIControlStatusCalculation : ASharedEntityCalculation
    {
        [UsedImplicitly]
        public ToggleAIControlStatusCalculation() {
            
        }

        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
        {
            ControlComponent component;

            // An entity without a ControlComponent yields null, so no result is produced.
            if (!entity.TryGetComponent(out component))
            {
                return null;
            }
            
            // The inverted value is fixed here: a flag that is true now yields a result setting
            // false, even if the flag changes before the result is applied.
            return new ChangeAIControlStatusCalculationResult(entity, !component.IsAIControlled);
        }
    }
    /// <summary>
    /// Sets the unit's control flag to the value worked out by the calculation.
    /// </summary>
    public class ChangeAIControlStatusCalculationResult : ACalculationResult
    {
        private readonly bool mIsAIControlled;

        public ChangeAIControlStatusCalculationResult(Entity target, bool isAIControlled) : base(target)
        {
            mIsAIControlled = isAIControlled;
        }

        public override LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            // The component is fetched without a null check, so it must still exist when the
            // result is applied.
            Target.GetComponent<ControlComponent>().IsAIControlled = mIsAIControlled;
            return LogicStateResult.Continue;
        }
    }
}
