/*
 * Debug module that lists the short names of the loot tables in GameLogicIDs.LootTables and, on a
 * click, runs GiveLootCommand with the chosen name. Its label shows the active selected entity of
 * the current mission.
 */
using System.Collections.Generic;
using System.Linq;
using RENSAREN.Client.Commands;
using RENSAREN.Client.Mission;
using UnityEngine;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace RENSAREN.Client.Debugging.Modules
{
    public class GiveLootDebugModule : AListOfCommandParametersDebugMenu<GiveLootCommand>
    {
        public GiveLootDebugModule(ConsoleModule consoleWindow, IMissionController missionController) : base(consoleWindow)
        {
            mMissionController = missionController;
        }

        protected override void LabelGui()
        {
            // When there is no mission, the interpolation yields an empty name between the quotes.
            GUILayout.Label($"Give loot to '{mMissionController.Mission?.InteractionServices.Selection.ActiveEntity.Entity}'");
        }

        protected override List<string> GetAvailableParameters()
        {
            var parameters = new List<string>();
            parameters.AddRange(GameLogicIDs.GetShortNameListFor(typeof(GameLogicIDs.LootTables)).ToList());
            return parameters;
        }

        private readonly IMissionController mMissionController;
    }
}
