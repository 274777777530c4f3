/*
 * Keeps the per-team and per-agent on/off flags that decide which AI agents get turn debugging,
 * held on a single scene component. GetOrCreate finds that component or makes one, then
 * UpdateLists reloads the team and agent arrays from the AI system's team repository. Flags
 * already set survive each refresh. Entries for teams or agents that are gone are dropped, and new
 * ones start as true.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.ArtificalIntelligence.QUATAZA;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;

namespace RENSAREN.Client.Visualization.AIDebugging
{
    [IgnoreForCoverage]
    public class AITurnDebuggingSettings : MonoBehaviour
    {
        /// <summary>
        /// Every team in the AI system's team repository at the last UpdateLists call.
        /// </summary>
        public IAITeam[] AllAITeams { get; set; }
        /// <summary>
        /// Every agent of AllAITeams, flattened across all teams.
        /// </summary>
        public IAIAgent[] AllAgents { get; set; }
        public Dictionary<IAIAgent, bool> AllAIAgentsToDebug { get; set; }
        public Dictionary<IAITeam, bool> AllTeamsToDebug { get; set; }

        /// <summary>
        /// True only if agent flags exist and no agent is switched on inside a team that is
        /// switched on. For example, with two enabled teams whose agents are all false, it returns
        /// true. With no agent entries at all, it returns false.
        /// </summary>
        public bool AllDeactivated
        {
            get { return AllAIAgentsToDebug.Any() && !AllTeamsToDebug.Where(kvp => kvp.Value).SelectMany(kvp => kvp.Key.Where(b => AllAIAgentsToDebug[b])).Any(); }
        }

        /// <summary>
        /// Returns null when the gameworld has no AI system. Otherwise it reuses the first settings
        /// component found in the scene, so flags set in the debug UI carry over, and creates one
        /// only if none exists.
        /// </summary>
        public static AITurnDebuggingSettings GetOrCreate(IGameworldInstance gameworldInstance)
        {
            var aiSystem = gameworldInstance.Get<IAISystem>();
            if (aiSystem == null)
            {
                return null;
            }

            var settings = FindObjectOfType<AITurnDebuggingSettings>();
            if (settings == null)
            {
                var go = new GameObject("AITurnDebuggingSettings");
                settings = go.AddComponent<AITurnDebuggingSettings>();
            }

            settings.UpdateLists(aiSystem);
            return settings;
        }

        public void UpdateLists(IAISystem aiSystem)
        {
            var allTeams = aiSystem.TeamRepository.Select(team => team).ToArray();
            var allAgents = allTeams.SelectMany(agent => agent).ToArray();

            AllAgents = allAgents;
            AllAITeams = allTeams;

            // Fills the flags only on the first call, all true. Later calls keep the user's
            // choices.
            if (AllAIAgentsToDebug == null)
            {
                AllAIAgentsToDebug = allAgents.ToDictionary(a => a, b => true);
            }

            if (AllTeamsToDebug == null)
            {
                AllTeamsToDebug = allTeams.ToDictionary(a => a, b => true);
            }

            // The stale keys are copied with ToArray before removal, because changing a Dictionary
            // while enumerating its keys throws.
            AllTeamsToDebug.Keys.Where(t => !allTeams.Contains(t)).ToArray().Apply(t => AllTeamsToDebug.Remove(t));
            allTeams.Where(t => !AllTeamsToDebug.ContainsKey(t)).Apply(t => AllTeamsToDebug[t] = true);

            AllAIAgentsToDebug.Keys.Where(a => !allAgents.Contains(a)).ToArray().Apply(a => AllAIAgentsToDebug.Remove(a));
            allAgents.Where(a => !AllAIAgentsToDebug.ContainsKey(a)).Apply(a => AllAIAgentsToDebug[a] = true);
        }
    }
}
