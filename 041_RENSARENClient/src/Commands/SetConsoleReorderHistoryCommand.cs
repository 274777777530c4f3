/*
 * Console command that stores whether the console reorders its history, saved in Unity PlayerPrefs
 * under ConsoleModule.ReorderHistory as 1 for true and 0 for false.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using UnityEngine;

namespace RENSAREN.Client.Commands
{
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    public class SetConsoleReorderHistoryCommand : RENSAREN.Core.Compatibility.CommandProcessing.ACommand
    {
        private bool mReorder;

        public override void Execute(RENSAREN.Core.Compatibility.CommandProcessing.ICommandContext context)
        {
            // PlayerPrefs has no bool setter, so the flag is written as the integer 1 or 0.
            PlayerPrefs.SetInt("ConsoleModule.ReorderHistory", mReorder ? 1 : 0);
        }

        public override bool Parse(string[] arguments)
        {
            if (arguments.Length != 1)
            {
                return false;
            }

            // bool.TryParse ignores case and surrounding whitespace, so ' TRUE ' works, while
            // words such as 'on' or '1' fail.
            if (!bool.TryParse(arguments[0], out mReorder))
            {
                return false;
            }

            return true;
        }

        public override string GetUsage()
        {
            return "SetConsoleReorderHistory (true|false)";
        }
    }
}
