/*
 * Console cheat that adds an integer to the Rage status value of the entity selected in the
 * current campaign mission. Parse stores its single argument in a field, and Execute applies that
 * stored value later, so Parse has to succeed first. Execute does nothing when no entity is
 * selected, when the entity has no StatusValueContainer, or when that container has no Rage value.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using RENSAREN.Client.Commands.Contexts;
using RENSAREN.Core.Compatibility.Coverage;

namespace RENSAREN.Client.Commands
{
    [IgnoreForCoverage]
    [UsedImplicitly]
    public class AddAdrenalineCommand : ACampaignCommand
    {
        /// <summary>
        /// Amount set by Parse and used as the delta in Execute. A failed int.TryParse leaves it at
        /// 0.
        /// </summary>
        private int mAdrenaline;

        protected override void Execute(CampaignCommandContext unityClientCommandContext)
        {
            var player = unityClientCommandContext.Mission.InteractionServices.Selection.ActiveEntity.Entity;
            if (player == null)
                return;

            var values = player.GetComponent<StatusValueContainer>();
            if (values == null)
                return;

            // Entities without a Rage value are skipped silently instead of receiving a delta.
            if (values.DoesContain(GameLogicIDs.AgentStatusValues.Rage))
            {
                var gameworld = unityClientCommandContext.Mission.GameworldInstance;
                // The delta is applied inside a VisualizationUnitPublisher scope created for this
                // gameworld, which is disposed right after the call.
                using (new VisualizationUnitPublisher(gameworld))
                    gameworld.MetaSystemsContext.StatusValueSystem.ApplyDelta(player, GameLogicIDs.AgentStatusValues.Rage, mAdrenaline);
            }
        }

        public override bool Parse(string[] arguments)
        {
            // Exactly one argument is accepted. For example, "AddAdrenaline 25" stores 25, while
            // no arguments or two arguments make Parse return false.
            if (arguments.Length != 1)
                return false;

            return int.TryParse(arguments[0], out mAdrenaline);
        }

        public override string GetUsage()
        {
            return "AddAdrenaline amount";
        }
    }
}
