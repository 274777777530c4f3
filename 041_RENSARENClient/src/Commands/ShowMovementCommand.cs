/*
 * Campaign command that sets the mission's ShowMovement visualization flag from a 'true' or
 * 'false' argument.
 */
namespace RENSAREN.Client.Commands
{
    public class ShowMovementCommand : ACampaignCommand
    {
        private bool mShowMovement;

        public override string GetUsage()
        {
            return "ShowMovement (true|false)";
        }

        public override bool Parse(string[] arguments)
        {
            if (arguments.Length != 1)
            {
                return false;
            }

            // bool.TryParse ignores case, so 'True' works, while text such as '1' fails.
            return bool.TryParse(arguments[0], out mShowMovement);
        }

        protected override void Execute(Contexts.CampaignCommandContext unityClientCommandContext)
        {
            // With no mission loaded the flag is left unchanged.
            if (unityClientCommandContext.Mission != null)
            {
                unityClientCommandContext.Mission.VisualizationManager.VisualizationFlags.ShowMovement = mShowMovement;
            }
        }
    }
}
