/*
 * Campaign command that gives items from a named loot table. Parse resolves the single argument
 * through the LootTables lookup and logs an error for unknown names. Execute first checks that an
 * entity is selected and that it has a SlotsComponent. It then activates the GiveLoot trigger
 * activity with the table id in its context.
 */
using TriggerActivity = Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using RENSAREN.Client.Commands.Contexts;
using RENSAREN.Core.Compatibility.Logging;
using LootTableIDs = Dalvevio.RENSAREN.ServerClientCommons.Gameworld.GameLogicIDs.LootTables;

namespace RENSAREN.Client.Commands
{
    public class GiveLootCommand : ACampaignCommand
    {
        private int mLootTableId;

        public override bool Parse(string[] arguments)
        {
            if (arguments.Length != 1)
            {
                return false;
            }

            var itemName = arguments[0];
            // Only lookup names are accepted. A plain number is not parsed as an id and fails
            // unless it is itself a key.
            if (!GameLogicIDs.GetLookup(typeof(LootTableIDs)).TryGetValue(itemName, out mLootTableId))
            {
                Logger.Default.Error($"Couldn't find item '{itemName}'");
                return false;
            }

            return true;
        }

        protected override void Execute(CampaignCommandContext unityClientCommandContext)
        {
            // The active entity is read only for the checks below; the entity itself is not passed
            // to ActivateSkill.
            var entity = unityClientCommandContext.Mission.InteractionServices.Selection.ActiveEntity.Entity;
            if (entity == null)
            {
                Logger.Default.Error("Cannot add item because there is no active entity");
                return;
            }

            // An entity without a SlotsComponent has no inventory, so the command stops with an
            // error instead of activating the loot.
            if (entity.GetComponent<Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.Items.SlotsComponent>() == null)
            {
                Logger.Default.Error($"Cannot add item to '{entity}' because it doesn't have an inventory");
                return;
            }

            var missionCommands = unityClientCommandContext.Mission.InteractionServices.MissionCommands;
            var skillId = GameLogicIDs.TriggerActivities.GiveLoot;

            var activityContext = new SerializableActivityContext();
            activityContext.Add(TriggerActivity.ContextEntries.LootTableId, mLootTableId);

            missionCommands.ActivateSkill(skillId, activityContext);
        }

        public override string GetUsage()
        {
            return "GiveLoot lootTableName";
        }
    }
}
