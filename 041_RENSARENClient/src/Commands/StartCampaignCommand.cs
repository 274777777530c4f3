/*
 * Profile-level command that starts a new campaign with a difficulty and a list of mercenaries.
 * Parse resolves the first argument through DifficultySettingsKeys and each further one through
 * TemplateIdentifiers. It logs every failure but keeps going, so all bad names are reported in one
 * pass. Execute checks each mercenary against the player agent templates and aborts on the first
 * one that cannot be selected; otherwise it passes the difficulty and ids to the main menu
 * manager.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using RENSAREN.Client.Commands.Contexts;
using RENSAREN.Core.Compatibility.Logging;

namespace RENSAREN.Client.Commands
{
    public class StartCampaignCommand : AProfileCommand
    {
        private List<int> mMercenaries = new List<int>();
        private int mDifficultyId;

        public override string GetUsage()
        {
            return "StartCampaign difficulty char1 char2,...";
        }

        public override bool Parse(string[] arguments)
        {
            var lookup = GameLogicIDs.GetLookup(typeof(GameLogicIDs.TemplateIdentifiers));

            bool success = true;
            if(arguments.Length == 0)
            {
                Logger.Default.Error($"{nameof(StartCampaignCommand)}.{nameof(Parse)}(): Missing arguments");
                success = false;
            }

            var difficultyLookup = GameLogicIDs.GetLookup(typeof (GameLogicIDs.DifficultySettingsKeys));
            // The length check keeps arguments[0] from being read when no arguments were given.
            if (arguments.Length != 0 && !difficultyLookup.TryGetValue(arguments[0], out mDifficultyId))
            {
                Logger.Default.Error($"{nameof(StartCampaignCommand)}.{nameof(Parse)}(): Couldn't parse {arguments[0]}");
                success = false;
            }

            // Mercenaries start at index 1; for 'diff m1 m2' both m1 and m2 are looked up. A
            // difficulty alone leaves the list empty and still parses.
            for (int i = 1; i < arguments.Length; ++i)
            {
                var mercenaryName = arguments[i];
                int mercenary;
                if (lookup.TryGetValue(mercenaryName, out mercenary))
                {
                    mMercenaries.Add(mercenary);
                }
                else
                {
                    Logger.Default.Error($"{nameof(StartCampaignCommand)}.{nameof(Parse)}(): Couldn't parse {mercenaryName}");
                    success = false;
                }
            }

            return success;
        }

        protected override void Execute(ProfileCommandContext context)
        {
            var selectableMercs = context.SystemLayer.StaticData.GameData.EntityDefinitions.GetPlayerAgentTemplates();

            foreach (var mercenary in mMercenaries)
            {
                // Array.Exists matches on template id, so an id that Parse found in
                // TemplateIdentifiers but that is not among the player agent templates is rejected
                // here.
                if (!System.Array.Exists(selectableMercs, t => t.Id == mercenary))
                {
                    Logger.Default.Error($"{nameof(StartCampaignCommand)}.{nameof(Execute)}(): {GameLogicIDs.GetShortPropertyName(mercenary)} is not a selectable merc to start the campaign");
                    return;
                }
            }

            context.ProfileLayer.MainMenuManager.StartNewCampaign(mDifficultyId, mMercenaries.ToArray(), false, null);
        }
    }
}
