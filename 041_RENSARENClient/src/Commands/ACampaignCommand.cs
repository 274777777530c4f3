/*
 * Base for commands that need a running campaign: the sealed Execute narrows the generic context
 * to CampaignCommandContext and forwards to the subclass overload. Any other context gets a
 * feedback message and nothing runs.
 */
using RENSAREN.Client.Commands.Contexts;
using RENSAREN.Core.Compatibility.CommandProcessing;

namespace RENSAREN.Client.Commands
{
    public abstract class ACampaignCommand : ACommand
    {
        protected abstract void Execute(CampaignCommandContext unityClientCommandContext);

        public sealed override void Execute(ICommandContext context)
        {
            var campaignCommandContext = context as CampaignCommandContext;
            if (campaignCommandContext == null)
            {
                context.PresentationLayer.PresentStringFeedback("This command can only be executed while in a campaign");
                return;
            }

            Execute(campaignCommandContext);
        }
    }
}
