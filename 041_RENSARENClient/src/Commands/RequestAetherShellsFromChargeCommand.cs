/*
 * RequestAetherShellsFromChargeCommand is a console command. It asks the meta-gameplay adapter for
 * aether shells from charge.
 */
using RENSAREN.Client.Interfaces.Commands;
using RENSAREN.Core.Compability.CommandProcessing;
using RENSAREN.Core.Compability.Interfaces.CommandProcessing;

namespace RENSAREN.Client.Commands
{
    public class RequestAetherShellsFromChargeCommand : ACommand
    {
        public override void Execute(ICommandContext context)
        {
            var clientContext = (IClientCommandContext) context;
            var promise = clientContext.APlayContainment.MetaGameplayCommunicationAdapter.RequestAetherShellsFromCharge();
            // The reply arrives asynchronously through the promise. Its value is only written to
            // the debug log, and nothing else uses it.
            promise.Then(v => RENSAREN.Core.Compability.Logging.Logger.Debug("Got shells: {0}", v.Value));
        }

        public override string GetUsage()
        {
            return "usage: RequestAetherShellsFromCharge";
        }
    }
}
