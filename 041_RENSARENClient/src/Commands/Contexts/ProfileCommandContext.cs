/*
 * Command context that adds the system layer and the profile layer to the client context, and
 * which CampaignCommandContext extends further. Both layers are set once in the constructor.
 */
using RENSAREN.Core.Compatibility.CommandProcessing;

namespace RENSAREN.Client.Commands.Contexts
{
    public class ProfileCommandContext : ClientCommandContext, ICommandContextSystemLayerProvider
    {
        public ISystemLayer SystemLayer { get; }
        /// <summary>
        /// Exposed as a public readonly field, unlike SystemLayer, which is a get-only property.
        /// </summary>
        public readonly IProfileLayer ProfileLayer;

        public ProfileCommandContext(
            IPresentationLayer presentationLayer,
            ICommandProcessor commandProcessor,
            ICommandFinder commandFinder,
            ISystemLayer systemLayer,
            IProfileLayer profileLayer
        ) : base(presentationLayer, commandProcessor, commandFinder)
        {
            SystemLayer = systemLayer;
            ProfileLayer = profileLayer;
        }
    }
}
