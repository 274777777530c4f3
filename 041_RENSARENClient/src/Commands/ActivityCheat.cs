/*
 * Shared base for cheat commands that trigger one gameworld activity on the currently selected
 * entity. A subclass supplies only the activity id through Actvity. Execute reads the active
 * selection, builds a seed package from a random number generator created on
 * ATimeProvider.Current, and asks the mission's communication target to activate that skill at the
 * entity's own position, targeting the entity itself. Any exception along the way is written to
 * the debug logger instead of propagating.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using RENSAREN.Client.Commands.Contexts;
using RENSAREN.Core.Compatibility.Coverage;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.Core.Compatibility.Time;
using System;

namespace RENSAREN.Client.Commands
{
    [UsedImplicitly]
    [IgnoreForCoverage]
    public abstract class ActivityCheat : ACampaignCommand
    {
        protected override void Execute(CampaignCommandContext unityClientCommandContext)
        {
            try
            {
                var activeEntity = unityClientCommandContext.Mission.InteractionServices.Selection.ActiveEntity;

                // The seed package travels with the activation request.
                Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Communication.SeedPackage seeds = XORShiftRandomNumberGenerator
                        .CreateFromTimeProvider(ATimeProvider.Current).CurrentSeeds;

                // If nothing is selected or the selection has no position, the property accesses
                // in this call throw, and the catch block below logs it, so nothing is sent.
                unityClientCommandContext.Mission.GameworldCommunicationTarget.ActivateActiveSkill(
                                                                                                   Actvity,
                                                                                                   NullTriggerActivityContext.Instance,
                                                                                                   activeEntity.Entity.Id,
                                                                                                   activeEntity.Position.Value.X,
                                                                                                   activeEntity.Position.Value.Y,
                                                                                                   activeEntity.Entity, null, 0,
                                                                                                   seeds, 0);
            }
            catch (Exception e)
            {
                Logger.Debug.Error(e.ToString());
            }
        }

        /// <summary>
        /// Id of the activity a concrete cheat activates; it becomes the first argument of
        /// ActivateActiveSkill.
        /// </summary>
        protected abstract int Actvity { get; }
    }
}
