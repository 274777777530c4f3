/*
 * Cheat command that uses ActivityCheat to activate activity 90040 on the selected entity; it
 * takes no arguments.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using RENSAREN.Core.Compatibility.Coverage;

namespace RENSAREN.Client.Commands
{
    [UsedImplicitly]
    [IgnoreForCoverage]
    public class SetMaxCritCommand : ActivityCheat
    {
        protected override int Actvity => 90040;

        public override string GetUsage()
        {
            return "Usage: SetMaxCrit";
        }
    }
}
