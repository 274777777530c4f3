/*
 * Campaign command that activates an active skill directly on the gameworld communication target,
 * with the selected entity both as the id owner and as the target entity. The activation carries
 * seeds from a newly created time-based random number generator. Any exception, for example when
 * nothing is selected, is caught and logged to the debug logger instead of reaching the console.
 */
using System;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Communication;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using RENSAREN.Client.Commands.Contexts;
using RENSAREN.Core.Compatibility.Logging;

namespace RENSAREN.Client.Commands
{
    [UsedImplicitly]
    public class InstantLoseCommand : ACampaignCommand
    {
        protected override void Execute(CampaignCommandContext unityClientCommandContext)
        {
            try
            {
                Entity forcedLoserEntity = unityClientCommandContext.Mission.InteractionServices.Selection.ActiveEntity.Entity;

                // A new generator is seeded from the current time provider only to obtain a
                // SeedPackage for the activation.
                XORShiftRandomNumberGenerator randomNumberGenerator = XORShiftRandomNumberGenerator.CreateFromTimeProvider(RENSAREN.Core.Compatibility.Time.ATimeProvider.Current);

                SeedPackage currentSeed = randomNumberGenerator.CurrentSeeds;

                // The remaining numeric arguments are passed as zero, and the trigger context is
                // the shared empty NullTriggerActivityContext instance.
                unityClientCommandContext.Mission.GameworldCommunicationTarget.ActivateActiveSkill(
                    90010,
                    NullTriggerActivityContext.Instance,
                    forcedLoserEntity.Id,
                    0,
                    0,
                    forcedLoserEntity,
                    null,
                    0,
                    currentSeed,
                    0);
            }
            catch (Exception e)
            {
                Logger.Debug.Error(e.ToString());
            }
        }

        public override string GetUsage()
        {
            return "Usage: InstantLose";
        }
    }
}
