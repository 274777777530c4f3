/*
 * Command that sets the screenshot manager's sampling multiplier to the parsed integer. It works
 * in any context that implements ICommandContextSystemLayerProvider.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using RENSAREN.Client.Commands.Contexts;
using RENSAREN.Core.Compatibility.CommandProcessing;

namespace RENSAREN.Client.Commands
{
    [UsedImplicitly]
    public class SetScreenshotSuperSamplingCommand : ACommand
    {
        private int mSamplingMulitplier;

        public override bool Parse(string[] arguments)
        {
            if (arguments.Length != 1)
            {
                return false;
            }

            return int.TryParse(arguments[0], out mSamplingMulitplier);
        }

        /// <summary>
        /// The direct cast throws InvalidCastException if the context does not provide a system
        /// layer.
        /// </summary>
        public override void Execute(ICommandContext context)
        {
            ((ICommandContextSystemLayerProvider)context).SystemLayer.ScreenshotManager.SamplingMultiplier = mSamplingMulitplier;

        }

        public override string GetUsage()
        {
            return "SetScreenshotSuperSampling multiplier";
        }
    }
}
