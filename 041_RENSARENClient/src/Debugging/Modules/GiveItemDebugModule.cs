/*
 * Debug menu tab offering each short item name from GameLogicIDs.Items as a GiveItemCommand
 * parameter. Its heading names the entity currently selected in the mission controller's mission.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using RENSAREN.Client.Commands;
using RENSAREN.Client.Mission;
using UnityEngine;

namespace RENSAREN.Client.Debugging.Modules
{
    public class GiveItemDebugModule : AListOfCommandParametersDebugMenu<GiveItemCommand>
    {
        private readonly IMissionController mMissionController;

        public GiveItemDebugModule(ConsoleModule consoleWindow, IMissionController missionController) : base(consoleWindow)
        {
            mMissionController = missionController;
        }

        protected override void LabelGui()
        {
            // When there is no mission, the ?. operator yields null, which string.Format prints as
            // nothing between the quotes.
            GUILayout.Label(string.Format("Give item to '{0}'", mMissionController.Mission?.InteractionServices.Selection.ActiveEntity.Entity));
        }

        protected override List<string> GetAvailableParameters()
        {
            var items = new List<string>();
            // The names are copied into a new list on each call.
            items.AddRange(GameLogicIDs.GetShortNameListFor(typeof(GameLogicIDs.Items)).ToList());
            return items;
        }
    }
}
