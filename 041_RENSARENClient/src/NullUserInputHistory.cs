using System;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.UserInterface;

namespace RENSAREN.Client
{
    /// <summary>
    /// Input history of the loading screen shown before the game client exists: entries run their
    /// action when asked, but none is kept, so there is no top entry to execute and nothing to clear.
    /// </summary>
    public class NullUserInputHistory : IUserInputHistory
    {
        public IUserHistoryEntry CreateEntry(Action action, Func<bool> isActionAllowed, string context)
        {
            return new UserInputHistoryEntry(action, isActionAllowed, context, entry => { });
        }

        public void ExecuteTopEntry()
        {
        }

        public void Clear()
        {
        }
    }
}
