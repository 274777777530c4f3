/*
 * Wraps a delegate as a single queue step. An Action runs once and the step ends on that same
 * update, while a Func<bool> is polled on every update and the step keeps running until it returns
 * true.
 */
using System;
using RENSAREN.Core.Compatibility.Time;

namespace Dalvevio.Multiplayer.AutoTest
{
    public class CodeSnippet : Process
    {
        #region fields

        private readonly Action mAction;

        private readonly Func<bool> mFunc;
        #endregion

        #region constructor

        public CodeSnippet(Action action)
        {
            mAction = action;
        }

        public CodeSnippet(Func<bool> func)
        {
            mFunc = func;
        }
        #endregion

        /// <summary>
        /// The Action is checked first. A snippet whose delegate is null ends immediately without
        /// doing anything.
        /// </summary>
        protected override ProcessState OnUpdate(IDeltaTime delta)
        {
            if (mAction != null)
            {
                mAction();
                return ProcessState.Terminated;
            }

            if (mFunc != null)
            {
                if (mFunc())
                {
                    return ProcessState.Terminated;
                }
                else
                {
                    return ProcessState.Runnning;
                }
            }
            return ProcessState.Terminated;
        }
    }
}
