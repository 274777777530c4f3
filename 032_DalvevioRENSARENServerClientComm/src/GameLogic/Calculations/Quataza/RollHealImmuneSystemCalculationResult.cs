/*
 * For each Infection affliction on the target, draws a random number. The affliction is
 * de-escalated or removed when the draw falls below a heal chance derived from the ImmuneSystem
 * status value. Each affliction gets its own draw, and changes go straight to the AfflictionSystem
 * rather than being queued.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Afflictions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using RENSAREN.Core.Compatibility.Gameplay.Dialogs.LocalizationManagment;
using System.Collections.Generic;
using System.Linq;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    /// <summary>
    /// Rolls a heal check against the immune status for each instance of affliction 1507329.
    /// Roll is computed as follows
    /// HEAL:(IMMUNESTATUSES - 50)/50
    /// "50" being the default value, which equates to no resistance
    /// </summary>
    public class RollHealImmuneSystemCalculationResult : ACalculationResult
    {
        private IRandomNumberGenerator mRng;

        public RollHealImmuneSystemCalculationResult(Entity target, IRandomNumberGenerator rng) : base(target)
        {
            mRng = rng;
        }

        public override LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            var ret = new LogicStateResult() { Result = ControlFlowResult.Continue };
            List<AfflictionStateComponent> afflictions =
                Target.GetComponents<AfflictionStateComponent>().Where(
                    aff =>
                        aff.AfflictionId == GameLogicIDs.Afflictions.Infection).ToList();

            // Without an infection, no random number is drawn, so the generator is not advanced.
            if (!afflictions.Any())
                return ret;

            // A heal needs a draw below this value. ImmuneSystem 75 gives (75-50)/50 = 0.5. A
            // value of 50 gives 0, and a missing value gives -1.
            float heal = (Target.GetStatusValueOrDefault(GameLogicIDs.AgentStatusValues.ImmuneSystem, 0) - 50.0f) / 50.0f;

            foreach (var chk in afflictions)
            {
                if (mRng.GetRandomDouble() < heal)
                {
                    gameworldInstance.AfflictionSystem.DeescalateOrRemoveCompletely(Target, chk);
                }
            }
            return ret;
        }
    }
}
