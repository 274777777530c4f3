/*
 * Debug menu tab offering each short skill name from GameLogicIDs.Skills as a GiveSkillCommand
 * parameter. The rest of its behaviour comes from AListOfCommandParametersDebugMenu.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using RENSAREN.Client.Commands;

namespace RENSAREN.Client.Debugging.Modules
{
    public class GiveSkillDebugModule : AListOfCommandParametersDebugMenu<GiveSkillCommand>
    {
        public GiveSkillDebugModule(ConsoleModule consoleWindow) : base(consoleWindow)
        {
        }

        protected override List<string> GetAvailableParameters()
        {
            return GameLogicIDs.GetShortNameListFor(typeof(GameLogicIDs.Skills)).ToList();
        }
    }
}
