/*
 * Console command that activates activity 90009 on the selected entity. It builds and sends the
 * request like ActivityCheat, but passes zero coordinates instead of the entity's position.
 * Failures are caught and written to the debug log.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using RENSAREN.Client.Commands.Contexts;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.Core.Compatibility.Time;
using System;

namespace RENSAREN.Client.Commands
{
    [UsedImplicitly]
    public class InstantWinCommand : ACampaignCommand
    {
        protected override void Execute(CampaignCommandContext unityClientCommandContext)
        {
            try
            {
                // If nothing is selected, the access to its Id below throws, and the catch block
                // logs it.
                var activeEntity = unityClientCommandContext.Mission.InteractionServices.Selection
                                                            .ActiveEntity.Entity;

                // The seed package comes from a generator created on ATimeProvider.Current and is
                // sent with the activation.
                Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Communication.SeedPackage seeds = XORShiftRandomNumberGenerator
                        .CreateFromTimeProvider(ATimeProvider.Current).CurrentSeeds;
                // Unlike ActivityCheat, the position arguments are fixed at 0, 0, and the entity
                // is passed directly rather than through the selection wrapper.
                unityClientCommandContext.Mission.GameworldCommunicationTarget.ActivateActiveSkill(90009,
                                                                                                   NullTriggerActivityContext.Instance,
                                                                                                   activeEntity.Id,
                                                                                                   0, 0, activeEntity,
                                                                                                   null, 0, seeds, 0);
            }
            catch (Exception e)
            {
                Logger.Debug.Error(e.ToString());
            }
        }

        public override string GetUsage()
        {
            return "Usage: InstantWin";
        }
    }
}
