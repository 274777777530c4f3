/*
 * Sets the stealth-kill flag when logic changes are applied. If the stored parameters allow
 * stealth kills, the source workspace's IsStealthKill becomes whether the target can be
 * stealth-killed by the source. Otherwise the flag keeps its previous value.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza
{
    public class IsStealthKillCalculationResult : ACalculationResult
    {
        private readonly Entity mSource;

        /// <summary>
        /// Held so that CanStealthKill and the source workspace are read at apply time rather than
        /// at creation time.
        /// </summary>
        private readonly ICalculationParameters mParameters;

        public IsStealthKillCalculationResult(Entity source, Entity target, ICalculationParameters parameters) : base(target)
        {
            this.mSource = source;
            this.mParameters = parameters;
        }

        public override LogicStateResult ApplyLogicStateChanges(EntitySystem entitySystem, IGameworldInstance gameworldInstance)
        {
            if (mParameters.CanStealthKill)
            {
                mParameters.SourceWorkspace.IsStealthKill = Target.CanBeStealthKilledBy(mSource);
            }

            return LogicStateResult.Continue;
        }
    }
}
