/*
 * CheckForLevelUpCommand is a console command with no arguments. It asks the meta-gameplay
 * communication adapter to check for a level-up.
 */
using RENSAREN.Client.Interfaces.Commands;
using RENSAREN.Core.Compability.CommandProcessing;
using RENSAREN.Core.Compability.Interfaces.CommandProcessing;

namespace RENSAREN.Client.Commands
{
    public class CheckForLevelUpCommand : ACommand
    {
        public override void Execute(ICommandContext context)
        {
            // The cast throws InvalidCastException when the context is not a client command
            // context.
            var clientContext = (IClientCommandContext) context;
            clientContext.APlayContainment.MetaGameplayCommunicationAdapter.CheckForLevelUp();
        }

        public override string GetUsage()
        {
            return "usage: CheckForLevelUp";
        }
    }
}
