/*
 * Turns the battle objectives placed on active BattleObjectivesComponent objects in the loaded
 * scenes into BattleObjectiveStateComponent records. The public Export collects every component's
 * records into one flat array. The private overload builds one record per objective, with one
 * state definition per state. ProcessPath rewrites the prefab and style asset paths into
 * Resources-relative paths without extensions.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using UnityEngine;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation.Export
{
    public class BattleObjectivesExporter: IBattleObjectivesExporter
    {
        public BattleObjectiveStateComponent[] Export()
        {
            var objectiveComponents = Object.FindObjectsOfType<BattleObjectivesComponent>();

            var result = new List<BattleObjectiveStateComponent>();
            foreach (var bo in objectiveComponents)
            {
                // Records are appended in the order FindObjectsOfType returns components, so
                // objectives from different components are never merged.
                result.AddRange(Export(bo));
            }

            return result.ToArray();
        }

        private BattleObjectiveStateComponent[] Export(BattleObjectivesComponent component)
        {
            var result = new List<BattleObjectiveStateComponent>();

            // Each objective becomes one record, even if it has no states.
            foreach (var objective in component.Objectives)
            {
                var states = new BattleObjectiveStateComponent()
                {
                    PrefabPath = ProcessPath(objective.ObjectivePrefabPath),
                    InternalName = objective.InternalName,
                };

                foreach (var state in objective.States)
                {
                    var competitionStateDefinition = new BattleObjectiveStateDefinition()
                    {
                        Id = state.Id,
                        TextId = state.TextId,
                        IsVisible = state.Visiblity,
                        StatusValueIds = state.StatusValueIds,
                        StylePath = ProcessPath(state.StylePath)
                    };

                    states.States.Add(competitionStateDefinition);

                    // If several states are flagged initial, the last one wins. If none is
                    // flagged, InitialStateId keeps its default value.
                    if (state.IsInitialState)
                    {
                        states.InitialStateId = competitionStateDefinition.Id;
                    }
                }

                result.Add(states);
            }

            return result.ToArray();
        }

        /// <summary>
        /// For example, "Assets\Resources\UI\Flag.prefab" becomes
        /// "Assets/Resources/UI/Flag.prefab", then "UI/Flag.prefab", then "UI/Flag".
        /// </summary>
        private string ProcessPath(string path)
        {
            // Backslashes are converted first so the prefix test also matches Windows-style paths.
            path = path.Replace('\\', '/');
            var prefix = "Assets/Resources/";
            if (path.StartsWith(prefix))
            {
                path = path.Remove(0, prefix.Length);
            }
            // The path is cut at its first dot anywhere, not just at the last extension, so a dot
            // in a folder name also ends the path.
            var indexOfDot = path.IndexOf(".");
            if (indexOfDot >= 0)
            {
                path = path.Remove(indexOfDot);
            }

            return path;
        }
    }
}
