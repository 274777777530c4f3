/*
 * Lets a command run only inside a profile. The public Execute casts the generic context to
 * ProfileCommandContext. If the cast fails, it reports feedback and stops; otherwise it passes the
 * typed context to the subclass's Execute.
 */
using RENSAREN.Client.Commands.Contexts;
using RENSAREN.Core.Compatibility.CommandProcessing;

namespace RENSAREN.Client.Commands
{
    /// <summary>
    /// Subclasses implement only the typed Execute, so they never receive a null or non-profile
    /// context.
    /// </summary>
    public abstract class AProfileCommand : ACommand
    {
        public override void Execute(ICommandContext context)
        {
            var commandContext = context as ProfileCommandContext;
            if (commandContext == null)
            {
                context.PresentationLayer.PresentStringFeedback("This command can only be executed while in a profile");
                return;
            }
            Execute(commandContext);
        }

        protected abstract void Execute(ProfileCommandContext context);
    }
}
