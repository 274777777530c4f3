using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using RENSAREN.Core.Compatibility.Coverage;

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

        /// <summary>
        /// Activity id passed to ActivityCheat.
        /// </summary>
        protected override int Actvity
        {
            get { return 1377272; }
        }
    }
}
