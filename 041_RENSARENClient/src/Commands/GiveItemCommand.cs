/*
 * Console command that gives the selected entity an item. Parse resolves the item name through the
 * GameLogicIDs item lookup and reads an optional amount. Execute checks for an active entity with
 * a SlotsComponent, then activates the GiveItem trigger activity through the mission commands,
 * passing the item id and amount in a serializable activity context.
 */
using TriggerActivity = Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items;
using RENSAREN.Client.Commands.Contexts;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using RENSAREN.Core.Compatibility.Logging;

namespace RENSAREN.Client.Commands
{
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    public class GiveItemCommand : ACampaignCommand
    {
        private int mItemId;
        /// <summary>
        /// Defaults to one item; Parse sets it again on every call, so a value from an earlier call
        /// never carries over.
        /// </summary>
        private int mAmount = 1;

        public override bool Parse(string[] arguments)
        {
            if (arguments.Length < 1 || arguments.Length > 2)
            {
                return false;
            }

            var item = arguments[0];

            if (arguments.Length < 2)
            {
                mAmount = 1;
            }
            else
            {
                // On failure TryParse writes 0 into mAmount, so it is set back to 1. For example,
                // 'GiveItem name x' gives one item; zero or negative numbers are kept as typed.
                if (!int.TryParse(arguments[1], out mAmount))
                {
                    mAmount = 1;
                }
            }

            // The lookup maps names from GameLogicIDs.Items to ids; an unknown name logs an error
            // and rejects the command.
            var lookup = GameLogicIDs.GetLookup(typeof(GameLogicIDs.Items));
            if (!lookup.TryGetValue(item, out mItemId))
            {
                Logger.Default.Error($"Couldn't find item '{item}'");
                return false;
            }

            return true;
        }

        protected override void Execute(CampaignCommandContext unityClientCommandContext)
        {
            var entity = unityClientCommandContext.Mission.InteractionServices.Selection.ActiveEntity.Entity;
            if (entity == null)
            {
                Logger.Default.Error("Cannot add item because there is no active entity");
                return;
            }

            var itemsComp = entity.GetComponent<SlotsComponent>();
            if (itemsComp == null)
            {
                Logger.Default.Error($"Cannot add item to '{entity}' because it doesn't have an inventory");
                return;
            }

            // The item itself is granted by the GiveItem activity, not by changing the
            // SlotsComponent here; the checks above only decide whether the request is sent.
            var commands = unityClientCommandContext.Mission.InteractionServices.MissionCommands;

            const int skillId = GameLogicIDs.TriggerActivities.GiveItem;
            var skillContext = new SerializableActivityContext();
            skillContext.Add(TriggerActivity.ContextEntries.JanItemId, mItemId);
            skillContext.Add(TriggerActivity.ContextEntries.JanItemAmount, mAmount);
            commands.ActivateSkill(skillId, skillContext);
        }

        public override string GetUsage()
        {
            return $"GiveItem itemName";
        }
    }
}
