/*
 * Creates a ProfileCommandContext for each requesting command processor, reusing the presentation
 * layer, command finder, system layer and profile layer captured at construction. Each Create call
 * returns a fresh object, so the contexts share services but are separate instances.
 */
using RENSAREN.Core.Compatibility.CommandProcessing;

namespace RENSAREN.Client.Commands.Contexts
{
    public class ProfileCommandContextFactory : ICommandContextFactory
    {
        private readonly IPresentationLayer mPresentationLayer;
        private readonly ICommandFinder mCommandFinder;
        private readonly ISystemLayer mSystemLayer;
        private readonly IProfileLayer mProfileLayer;

        public ProfileCommandContextFactory(
            IPresentationLayer presentationLayer,
            ICommandFinder commandFinder,
            ISystemLayer systemLayer,
            IProfileLayer profileLayer
        )
        {
            mPresentationLayer = presentationLayer;
            mCommandFinder = commandFinder;
            mSystemLayer = systemLayer;
            mProfileLayer = profileLayer;
        }

        public ICommandContext Create(ICommandProcessor commandProcessor)
        {
            return new ProfileCommandContext(mPresentationLayer, commandProcessor, mCommandFinder, mSystemLayer, mProfileLayer);
        }
    }
}
