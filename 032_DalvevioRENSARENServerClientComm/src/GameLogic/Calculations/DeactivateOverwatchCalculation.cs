/*
 * Turns overwatch off for an entity. Non-permanent overwatch components are removed, while
 * permanent ones stay attached but are disarmed.
 */
using System.Linq;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations
{
    public class DeactivateOverwatchCalculation : ASharedEntityCalculation
    {
        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
        {
            return new DeactivateOverwatchCalculationResult(entity);
        }
    }

    public class DeactivateOverwatchCalculationResult : ACalculationResult
    {
        public DeactivateOverwatchCalculationResult(Entity target) : base(target)
        {
        }

        public override ControlFlowResult ApplySingleStateChange(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            // ToArray copies the matching components first, so removing them does not change the
            // sequence being iterated.
            Target.GetComponents<OverwatchComponent>().Where(a => !a.Permanent).ToArray().Apply(a => entitySystem.RemoveComponent(Target, a, true));
            // Queried again after the removal, so only the permanent components that remain get
            // Armed cleared.
            Target.GetComponents<OverwatchComponent>().Apply(a => a.Armed = false);
            return ControlFlowResult.Continue;
        }
    }
}
