/*
 * Hands an entity over to a human player. The calculation wraps each entity in a result. Applying
 * that result's logic changes switches the entity's ControlComponent off AI control and assigns
 * the first human player of the first player-controller team listed in the environment entity's
 * TeamInfoComponent. A missing ControlComponent, a missing TeamInfoComponent or no human player
 * each log an error and leave the entity unchanged. Every path returns Continue.
 */
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Logging;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class GiveControlOverEntityToFirstPlayerCalculation : ASharedEntityCalculation
    {
        protected override ICalculationResult GenerateCalculationResult(ICalculationParameters calculationParameters, Entity entity)
        {
            return new GiveControlOverEntityToFirstPlayerCalculationResult(entity);
        }
    }

    public class GiveControlOverEntityToFirstPlayerCalculationResult : ACalculationResult
    {
        public GiveControlOverEntityToFirstPlayerCalculationResult(Entity entity) : base(entity)
        {
        }

        public override LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            // The ControlComponent check comes first, so an entity without one is reported even
            // when team information is also missing.
            if (!Target.TryGetComponent<ControlComponent>(out var controlComponent))
            {
                Logger.Default.Error($"{nameof(GiveControlOverEntityToFirstPlayerCalculationResult)}.{nameof(ApplyLogicStateChanges)}(entity: {Target}): entity doesn't have a {nameof(ControlComponent)}");
                return LogicStateResult.Continue;
            }

            if (!gameworldInstance.EnvironmentEntity.TryGetComponent<TeamInfoComponent>(out var teamInfoComponent))
            {
                Logger.Default.Error($"{nameof(GiveControlOverEntityToFirstPlayerCalculationResult)}.{nameof(ApplyLogicStateChanges)}(entity: {Target}): Missing {nameof(TeamInfoComponent)}");
                return LogicStateResult.Continue;
            }

            // The null-conditional operator and FirstOrDefault turn an empty team list or an empty
            // HumanPlayers sequence into null instead of throwing. Only the first team is
            // examined, so human players in later teams are never considered.
            var teamHumanPlayer = teamInfoComponent.GetAllPlayerControllerTeams().FirstOrDefault()?.HumanPlayers
                .FirstOrDefault();
            
            // Both fields change together: IsAIControlled is cleared only when a player id is
            // actually available to assign.
            if (teamHumanPlayer != null)
            {
                controlComponent.IsAIControlled = false;
                controlComponent.PlayerId = teamHumanPlayer.Value;
            }
            else
            {
                Logger.Default.Error($"{nameof(GiveControlOverEntityToFirstPlayerCalculationResult)}.{nameof(ApplyLogicStateChanges)}(entity: {Target}): No human players");
            }

            return LogicStateResult.Continue;
        }
    }
}
