/*
 * Builds a scrollable UI list of toggles that edits the flags in an AITurnDebuggingSettings. Set
 * adds one block per team, and Clear destroys every row again. Each block has a team toggle, a
 * marker row, a toggle per agent (or a "No controlled agents" line), a closing marker and a
 * separator. Each toggle writes its flag straight into the settings dictionaries. The team toggle
 * also switches its agents' toggle rows on or off through mTogglesPerTeam.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.ArtificalIntelligence.QUATAZA;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy;
using Dalvevio.Core.Compatibility.Functional;
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;
using UnityEngine.UI;

namespace RENSAREN.Client.Visualization.AIDebugging
{
    [IgnoreForCoverage]
    public class DebugAgentsListPanelComponent : MonoBehaviour
    {
        /// <summary>
        /// Maps each team to its agent toggle rows so the team toggle can show or hide them. Set
        /// overwrites a team's entry but never removes old ones.
        /// </summary>
        Dictionary<IAITeam, List<InfoToggleComponent>> mTogglesPerTeam = new Dictionary<IAITeam, List<InfoToggleComponent>>();

        public void Clear()
        {
            // Only the children of the first VerticalLayoutGroup found under this object are
            // destroyed. Rows added by Set live there too.
            foreach (Transform t in GetComponentInChildren<VerticalLayoutGroup>().transform)
            {
                Destroy(t.gameObject);
            }
        }

        /// <summary>
        /// Set appends rows without clearing first, so calling Clear before it avoids duplicate
        /// blocks.
        /// </summary>
        public void Set(AITurnDebuggingSettings aiTurnDebuggingSettings)
        {
            var verticalLayoutGroup = GetComponentInChildren<VerticalLayoutGroup>().transform;

            foreach (var aiTeam in aiTurnDebuggingSettings.AllAITeams)
            {
                // Only agents with a flag entry are listed, so the indexer reads and writes in the
                // toggle callbacks below never meet a missing key.
                var aiAgents = aiTeam.Where(aiAgent => aiTurnDebuggingSettings.AllAIAgentsToDebug.ContainsKey(aiAgent)).ToArray();
                // The list is created before the team toggle exists, so the toggle's callback
                // always finds an entry for this team.
                mTogglesPerTeam[aiTeam] = new List<InfoToggleComponent>(aiAgents.Length);

                // The callback sets the team flag and shows or hides that team's agent rows. The
                // second lambda reads back the current flag.
                AIAgentTurnDebugVisualization.AddInfoToggle(verticalLayoutGroup, $"Team: {aiTeam.Team}", b =>
                {
                    aiTurnDebuggingSettings.AllTeamsToDebug[aiTeam] = b;
                    mTogglesPerTeam[aiTeam].Apply(a =>
                    {
                        a.SetActive(b);
                    });
                }, b => aiTurnDebuggingSettings.AllTeamsToDebug[aiTeam], true);
                AIAgentTurnDebugVisualization.AddInfoText(verticalLayoutGroup, ">>>>>>>>", "\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0", false);

                if (aiAgents.Any())
                {
                    foreach (var aiAgent in aiAgents)
                    {
                        // Each agent toggle is labelled with the agent's ToString and only writes
                        // that agent's flag.
                        var info = AIAgentTurnDebugVisualization.AddInfoToggle(verticalLayoutGroup, $"{aiAgent}", b =>
                        {
                            aiTurnDebuggingSettings.AllAIAgentsToDebug[aiAgent] = b;
                        }, b => aiTurnDebuggingSettings.AllAIAgentsToDebug[aiAgent], true);

                        mTogglesPerTeam[aiTeam].Add(info);
                    }
                }
                else
                {
                    // Non-breaking spaces pad out the empty label column.
                    AIAgentTurnDebugVisualization.AddInfoText(verticalLayoutGroup, "\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0", "No controlled agents", false);
                }
                
                AIAgentTurnDebugVisualization.AddInfoText(verticalLayoutGroup, "<<<<<<<<", "\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0", false);
                AIAgentTurnDebugVisualization.AddInfoText(verticalLayoutGroup, "*\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0", "\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0\u00A0*", false);
            }            
        }
    }
}
