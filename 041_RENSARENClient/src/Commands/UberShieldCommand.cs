/*
 * Console command that supplies only a usage text and a fixed activity id; everything else is
 * inherited from ActivityCheat.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using RENSAREN.Core.Compatibility.Coverage;

namespace RENSAREN.Client.Commands
{
    [UsedImplicitly]
    [IgnoreForCoverage]
    public class UberShieldCommand : ActivityCheat
    {
        protected override int Actvity
        {
            get { return 90051; }
        }

        public override string GetUsage()
        {
            return "Usage: UberShield";
        }
    }
}
