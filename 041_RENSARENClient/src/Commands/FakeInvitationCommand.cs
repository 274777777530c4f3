/*
 * Profile-level command that calls FakeInvitation on the profile layer's multiplayer manager; it
 * takes no arguments and overrides no Parse.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using RENSAREN.Client.Commands.Contexts;

namespace RENSAREN.Client.Commands
{
    [UsedImplicitly]
    public class FakeInvitationCommand : AProfileCommand
    {
        protected override void Execute(ProfileCommandContext context)
        {
            context.ProfileLayer.MultiplayerManager.FakeInvitation();
        }

        public override string GetUsage()
        {
            return "Usage: FakeInvitation";
        }
    }
}
