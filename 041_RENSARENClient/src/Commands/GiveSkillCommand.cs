/*
 * Console command that grants a skill to the selected entity. Parse resolves the skill name to an
 * id through the GameLogicIDs skill lookup. Execute adds a StartSkillsComponent holding that id
 * and rebuilds the entity's skill loadout inside a visualization publisher. Finally it sets the
 * same visual entity as the active selection again.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using RENSAREN.Client.Commands.Contexts;
using RENSAREN.Core.Compatibility.Logging;

namespace RENSAREN.Client.Commands
{
    public class GiveSkillCommand : ACampaignCommand
    {
        private int mSkillId;

        public override bool Parse(string[] arguments)
        {
            // Exactly one argument is expected, the skill name; an unknown name logs an error and
            // fails parsing.
            if (arguments.Length != 1)
            {
                return false;
            }

            var skill = arguments[0];

            var lookup = GameLogicIDs.GetLookup(typeof(GameLogicIDs.Skills));
            if (!lookup.TryGetValue(skill, out mSkillId))
            {
                Logger.Default.Error($"Couldn't find skill '{skill}'");
                return false;
            }

            return true;
        }

        protected override void Execute(CampaignCommandContext unityClientCommandContext)
        {
            // With no active entity the command returns without logging.
            var entity = unityClientCommandContext.Mission.InteractionServices.Selection.ActiveEntity.Entity;
            if (entity == null)
            {
                return;
            }

            // The component is added before the loadout update below, so that update runs with the
            // new component already on the entity; its list holds only mSkillId.
            unityClientCommandContext.Mission.GameworldInstance.MetaSystemsContext.EntitySystem.AddComponent(entity, new StartSkillsComponent
                                                                       {
                                                                           Skills = new List<int> {mSkillId}
                                                                       });

            using (new VisualizationUnitPublisher(unityClientCommandContext.Mission.GameworldInstance))
            {
                unityClientCommandContext.Mission.GameworldInstance.SkillSystem.UpdateSkillLoadout(entity);
            }
            
            
            // This runs last, after the loadout has been rebuilt, and sets the current visual
            // entity as the active one again with both flags false.
            unityClientCommandContext.Mission.InteractionServices.Selection.SetActiveEntity(unityClientCommandContext.Mission.InteractionServices.Selection.ActiveEntity.VisualEntity, false, false);
        }

        public override string GetUsage()
        {
            return $"GiveSkill skillName";
        }
    }
}
