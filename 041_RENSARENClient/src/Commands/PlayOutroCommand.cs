/*
 * Console cheat whose only data are its usage text and a fixed numeric activity ID returned from
 * Actvity. The ActivityCheat base class does the work.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using RENSAREN.Core.Compatibility.Coverage;

namespace RENSAREN.Client.Commands
{
    [IgnoreForCoverage]
    [UsedImplicitly]
    public class PlayOutroCommand : ActivityCheat
    {
        protected override int Actvity
        {
            get { return 90059; }
        }

        public override string GetUsage()
        {
            return "Usage: PlayOutro";
        }
    }
}
