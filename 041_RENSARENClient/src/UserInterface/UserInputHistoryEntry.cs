/*
 * Wraps an action with a permission check and a context string for a user-input history. Execute
 * runs the action only when the check returns true at that moment. Dispose does not remove
 * anything itself; it passes this entry to the removal callback supplied by the owner.
 */
using System;
using RENSAREN.Client.Interfaces.UserInterface;

namespace RENSAREN.Client.UserInterface
{
    public class UserInputHistoryEntry : IUserHistoryEntry
    {
        public string Context { get; private set; }

        private readonly Action mAction;
        private readonly Func<bool> mIsActionAllowed;
        private readonly Action<IUserHistoryEntry> mRemoveFromHistory;

        public UserInputHistoryEntry(Action action, Func<bool> isActionAllowed, string context, Action<IUserHistoryEntry> removeFromHistory)
        {
            this.mAction = action;
            this.mIsActionAllowed = isActionAllowed;
            this.Context = context;
            this.mRemoveFromHistory = removeFromHistory;
        }

        public void Execute()
        {
            // The check is evaluated again on every Execute call, so an entry can be allowed at
            // one call and skipped at the next.
            if (mIsActionAllowed())
                mAction();
        }

        public void Dispose()
        {
            // Removal from the history is left to the owner's callback, which receives this exact
            // instance.
            mRemoveFromHistory(this);
        }

    }
}
