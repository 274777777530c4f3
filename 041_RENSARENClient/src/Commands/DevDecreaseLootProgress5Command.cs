/*
 * Console cheat defined only by its usage text and the ID returned from Actvity,
 * GameLogicIDs.Skills.DevDecreaseLootProgress5. Running that ID is left to the ActivityCheat base
 * class.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using RENSAREN.Core.Compatibility.Coverage;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace RENSAREN.Client.Commands
{
    [IgnoreForCoverage]
    [UsedImplicitly]
    public class DevDecreaseLootProgress5Command : ActivityCheat
    {
        public override string GetUsage()
        {
            return "Usage: Decreases LootProgress by 5 (-5)";
        }

        protected override int Actvity
        {
            get { return GameLogicIDs.Skills.DevDecreaseLootProgress5; }
        }
    }
}
