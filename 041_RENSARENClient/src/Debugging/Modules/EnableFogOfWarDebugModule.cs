/*
 * Debug menu tab offering each name of EnableFogOfWarCommand.FieldOfViewType as a parameter
 * choice. The rest of its behaviour comes from AListOfCommandParametersDebugMenu.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENSAREN.Client.Commands;

namespace RENSAREN.Client.Debugging.Modules
{
    public class EnableFogOfWarDebugModule : AListOfCommandParametersDebugMenu<EnableFogOfWarCommand>
    {
        public EnableFogOfWarDebugModule(ConsoleModule consoleWindow) : base(consoleWindow)
        {
        }

        protected override List<string> GetAvailableParameters()
        {
            return Enum.GetNames(typeof(EnableFogOfWarCommand.FieldOfViewType)).ToList();
        }
    }
}
