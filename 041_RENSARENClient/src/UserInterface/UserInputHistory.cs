/*
 * Keeps a last-in-first-out stack of entries, each holding an action, a condition and a context
 * label, so ExecuteTopEntry acts on the most recently created entry. Every entry receives
 * RemoveEntry as a callback when it is created. RemoveEntry always pops the top and logs an error
 * if the entry passed in is not on top. Clear empties the stack, and ToString lists the contexts
 * from top to bottom.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Dalvevio.Core.Compatibility.Functional;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Core.Compability.Logging;

namespace RENSAREN.Client.UserInterface
{
    public class UserInputHistory : IUserInputHistory
    {
        public IUserHistoryEntry CreateEntry(Action action, Func<bool> isActionAllowed, string context)
        {
            var entry = new UserInputHistoryEntry(action, isActionAllowed, context, RemoveEntry);
            mStack.Push(entry);
            return entry;
        }

        public void ExecuteTopEntry()
        {
            if (mStack.IsEmpty())
                return;
            // Peek leaves the entry in place; only RemoveEntry pops it.
            mStack.Peek().Execute();
        }

        public void Clear()
        {
			Logger.Info("UserInputHistory.Clear(): ");

            mStack.Clear();
        }

        private void RemoveEntry(IUserHistoryEntry entry)
        {
            // Does nothing if the stack is empty, for example after Clear.
            if (mStack.IsEmpty())
                return;
            IUserHistoryEntry topEntry = mStack.Peek();
            if (entry != topEntry)
                Logger.Error($"Trying to pop a userInputHistory entry that is not at the top of the stack. Offending Entry: {entry.Context}. Top Entry: {topEntry.Context}");
            // The top is popped even after a mismatch, so the wrong entry leaves the stack and the
            // caller's entry stays.
            mStack.Pop();
        }

        public override string ToString()
        {
            var builder = new StringBuilder();
            builder.AppendLine("UserInputHistory");
            foreach (IUserHistoryEntry entry in mStack)
            {
                builder.AppendLine($"- {entry.Context}");
            }

            return builder.ToString();
        }

        private readonly Stack<IUserHistoryEntry> mStack = new Stack<IUserHistoryEntry>();
    }
}
