/*
 * Cheat command that runs the DevHeal skill by handing its id to the ActivityCheat base.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace RENSAREN.Client.Commands
{
    public class HealCommand : ActivityCheat
    {
        protected override int Actvity => GameLogicIDs.Skills.DevHeal;

        public override string GetUsage()
        {
            return "Usage: Heal";
        }
    }
}
