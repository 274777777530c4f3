/*
 * Console command that stores a console history length in Unity PlayerPrefs under the key
 * ConsoleModule.CommandHistoryLength; it takes one integer argument.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using UnityEngine;

namespace RENSAREN.Client.Commands
{
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    public class SetCommandHistoryLengthCommand : RENSAREN.Core.Compatibility.CommandProcessing.ACommand
    {
        private int mLength;

        public override void Execute(RENSAREN.Core.Compatibility.CommandProcessing.ICommandContext context)
        {
            // Only the preference is written; Execute itself does nothing else with the value.
            PlayerPrefs.SetInt("ConsoleModule.CommandHistoryLength", mLength);
        }

        public override bool Parse(string[] arguments)
        {
            if (arguments.Length != 1)
            {
                return false;
            }

            // Any integer is accepted, including zero and negatives, and it is stored as given.
            if (!int.TryParse(arguments[0], out mLength))
            {
                return false;
            }

            return true;
        }

        public override string GetUsage()
        {
            return "SetCommandHistoryLength length";
        }
    }
}
