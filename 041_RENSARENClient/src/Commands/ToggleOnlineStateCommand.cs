/*
 * Command that toggles the platform online state, taking the system layer from either a campaign
 * or a profile context.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using RENSAREN.Client.Commands.Contexts;
using RENSAREN.Core.Compatibility.CommandProcessing;

namespace RENSAREN.Client.Commands
{
    [UsedImplicitly]
    public class ToggleOnlineStateCommand : ACommand
    {
        public override void Execute(ICommandContext context)
        {
            ISystemLayer system = null;
            var campaignCommandContext = context as CampaignCommandContext;
            if (campaignCommandContext != null)
            {
                system = campaignCommandContext.SystemLayer;
            }

            // The profile check runs second, so its layer replaces the campaign one if both casts
            // succeed.
            var profileCommandContext = context as ProfileCommandContext;
            if (profileCommandContext != null)
            {
                system = profileCommandContext.SystemLayer;
            }

            // Any other context type yields no system layer, and the command silently does
            // nothing.
            if (system != null)
            {
                system.Platform.ToggleOnlineState();
            }
        }

        public override string GetUsage()
        {
            return "Usage: DisconnectCommand";
        }
    }
}
