using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using RENSAREN.Core.Compatibility.Coverage;

namespace RENSAREN.Client.Commands
{
    [IgnoreForCoverage]
    [UsedImplicitly]
    public class DevDecreaseLootProgress1Command : ActivityCheat
    {
        public override string GetUsage()
        {
            return "Usage: Decreases LootProgress by 1 (-1)";
        }

        /// <summary>
        /// Activity id passed to ActivityCheat.
        /// </summary>
        protected override int Actvity
        {
            get { return 1377271; }
        }
    }
}
