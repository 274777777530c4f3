/*
 * Console cheat defined only by its usage text and the ID returned from Actvity,
 * GameLogicIDs.Skills.DevIncreaseLootProgress1. Running that ID is left to the ActivityCheat base
 * class.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using RENSAREN.Core.Compatibility.Coverage;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace RENSAREN.Client.Commands
{
    [IgnoreForCoverage]
    [UsedImplicitly]
    public class DevIncreaseLootProgress1Command : ActivityCheat
    {
        public override string GetUsage()
        {
            return "Usage: Increases LootProgress by 1 (+1)";
        }

        protected override int Actvity
        {
            get { return GameLogicIDs.Skills.DevIncreaseLootProgress1; }
        }
    }
}
