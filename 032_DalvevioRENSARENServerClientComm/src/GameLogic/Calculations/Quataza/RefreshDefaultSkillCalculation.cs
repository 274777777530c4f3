/*
 * For each entity passed in, creates a result that, when applied, asks the skill system to refresh
 * that entity's current default skill and then continues.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class RefreshDefaultSkillCalculation : ASharedEntityCalculation
    {
        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
        {
            return new RefreshEventHandlerResult(entity);
        }
    }

    public class RefreshEventHandlerResult : ACalculationResult
    {
        public RefreshEventHandlerResult(Entity entity) : base(entity)
        {
        }

        public override LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {

            // No skill is chosen here; the skill system decides what the refreshed default skill
            // is.
            gameworldInstance.SkillSystem.RefreshCurrentDefaultSkill(Target);

            return LogicStateResult.Continue;
        }
    }
}
