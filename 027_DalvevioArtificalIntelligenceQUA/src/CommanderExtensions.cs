/*
 * Extension helpers used by the commanders. They match entities or agents against a template
 * reference id, issue attack, defend and guard commands to one squad or to a sequence of squads,
 * select a team's squads by tag, ID or membership, and fire trigger activities for goalomat
 * scripts, dialogs and despawning. The sequence overloads loop and delegate to the single-squad
 * overloads, which build a new command object for each squad. GetSquadsWithAnyTag and
 * GetSquadsWithMembers return lazy LINQ queries that read the team only when enumerated.
 * GetSquadsByID builds a list at the time of the call.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Commander;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Reasoning;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Squad;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Squad.Commands;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using GameLogicIDs = Dalvevio.RENSAREN.ServerClientCommons.Gameworld.GameLogicIDs;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders
{
    internal static class CommanderExtensions
    {
        /// <summary>
        /// Returns true only when the entity has a TemplateReferenceComponent whose Reference
        /// equals gamelogicId. An entity without that component gives false.
        /// </summary>
        public static bool Is(this Entity entity, int gamelogicId)
        {
            TemplateReferenceComponent referenceComponent;
            return entity.TryGetComponent(out referenceComponent) && referenceComponent.Reference == gamelogicId;
        }

        public static bool Is(this IAIAgent agent, int gamelogicId)
        {
            // Checks the agent's underlying entity through the Entity overload.
            return Is(agent.Entity, gamelogicId);
        }

        /// <summary>
        /// Unlike Attack, Defend and Guard on sequences, this passes the same command instance to
        /// every squad.
        /// </summary>
        public static void SetCommand(this IEnumerable<AISquad> squads, IAISquadCommand command)
        {
            foreach (AISquad squad in squads)
                squad.SetCommand(command);
        }

        public static void Attack(this AISquad squad, AreaOfInterestWrapper areaOfInterest, float flankerRatio = 0.5f)
        {
            // Builds a new AISquadCommand_Attack on each call. The flanker ratio defaults to 0.5
            // when not given.
            squad.SetCommand(new AISquadCommand_Attack(areaOfInterest, flankerRatio));
        }

        public static void Attack(this IEnumerable<AISquad> squads, AreaOfInterestWrapper areaOfInterest, float flankerRatio = 0.5f)
        {
            // Each squad gets its own command object through the single-squad overload.
            foreach (AISquad squad in squads)
                squad.Attack(areaOfInterest, flankerRatio);
        }

        public static void Defend(this AISquad squad, AreaOfInterestWrapper areaOfInterest, Tag guardPointTag = null)
        {
            // A null guardPointTag is passed to AISquadCommand_Defend as is.
            squad.SetCommand(new AISquadCommand_Defend(areaOfInterest, guardPointTag));
        }

        public static void Defend(this IEnumerable<AISquad> squads, AreaOfInterestWrapper areaOfInterest, Tag guardPointTag = null)
        {
            foreach (AISquad squad in squads)
                squad.Defend(areaOfInterest, guardPointTag);
        }

        public static void Guard(this AISquad squad, AreaOfInterestWrapper areaOfInterest, Tag guardPointTag = null, float guardPointRange = 1.0f)
        {
            // Both the tag and guardPointRange, which defaults to 1.0, are handed on to
            // AISquadCommand_Guard unchanged.
            squad.SetCommand(new AISquadCommand_Guard(areaOfInterest, guardPointTag, guardPointRange));
        }

        public static void Guard(this IEnumerable<AISquad> squads, AreaOfInterestWrapper areaOfInterest, Tag guardPointTag = null, float guardPointRange = 1.0f)
        {
            foreach (AISquad squad in squads)
                squad.Guard(areaOfInterest, guardPointTag, guardPointRange);
        }

        public static IEnumerable<AISquad> GetSquadsWithAnyTag(this IAITeam self, bool includeDefaults, params Tag[] tags)
        {
            // A squad matches if it carries at least one of the tags. An empty tags array matches
            // no squad. The filter runs only when the result is enumerated, so it reflects the
            // team at that moment.
            return self.GetSquads(includeDefaults).Where(squad => tags.Any(t => squad.Tags.Contains(t)));
        }

        public static IEnumerable<AISquad> GetSquadsWithAnyTag(this IAITeam self, params Tag[] tags)
        {
            // This overload always includes the default squads.
            return self.GetSquadsWithAnyTag(true, tags);
        }

        /// <summary>
        /// Every squad, the default ones included, whose SquadID is squadId.
        /// </summary>
        public static IEnumerable<AISquad> GetSquadsByID(this IAITeam self, string squadId)
        {
            // ToList fixes the result at call time, so later squad changes in the team do not show
            // up in it.
            return self.GetSquads(true).Where(s => s.SquadID == squadId).ToList();
        }

        /// <summary>
        /// The first squad whose SquadID is squadId, or null.
        /// </summary>
        public static AISquad GetSquadByID(this IAITeam self, string squadId)
        {
            return self.GetSquadsByID(squadId).FirstOrDefault();
        }

        public static IEnumerable<AISquad> GetSquadsWithMembers(this IAITeam self, bool includeDefaults = true)
        {
            // A squad is enumerated as its members, so Any() skips squads with no members. Default
            // squads are included unless includeDefaults is false.
            return self.GetSquads(includeDefaults).Where(s => s.Any());
        }

        public static void TriggerGoalomatActivity(this IAITeamCommanderExtensions teamCommander, string goalomatId)
        {
            // Runs the ExecuteTriggerScriptItem activity on the environment, with goalomatId
            // stored under the TriggerScriptItemId context entry.
            teamCommander.ExecuteActivityOnEnvironment(GameLogicIDs.TriggerActivities.ExecuteTriggerScriptItem, new SerializableActivityContext
            {
                { ContextEntries.TriggerScriptItemId, goalomatId }
            });
        }

        public static void TriggerDialogActivity(this IAITeamCommanderExtensions teamCommander, Entity source, string dialogId)
        {
            // Starts the conversation named by dialogId, with source as the activity's source
            // entity.
            teamCommander.ExecuteActivity(GameLogicIDs.TriggerActivities.StartConversationWithIdentifier, new SerializableActivityContext
            {
                { ContextEntries.DialogReference, dialogId }
            }, source);
        }

        public static void DespawnEntityActivity(this IAITeamCommanderExtensions teamCommander,
            Entity source, params Entity[] targets)
        {
            // Despawning needs no context entries, so the shared NullTriggerActivityContext is
            // passed. Targets may be an empty array.
            teamCommander.ExecuteActivity(GameLogicIDs.TriggerActivities.DespawnTargets, NullTriggerActivityContext.Instance, source, targets);
        }
    }
}
