/*
 * Keeps a bounded, ordered history of console lines and drops the oldest once the limit is
 * reached.
 */
using System.Collections.Generic;
using RENSAREN.Client.Interfaces.UserInterface.ConsolePanel;

namespace RENSAREN.Client.UserInterface.ConsolePanel
{
    public class ConsoleContent : IConsoleContent
    {
        private readonly Queue<string> mLines = new Queue<string>();

        public void AddLine(string aNewLine)
        {
            // With MaxLineCount 3 and three lines stored, a fourth line drops the first, so the
            // count stays at 3.
            if (mLines.Count >= MaxLineCount)
            {
                mLines.Dequeue();
            }

            mLines.Enqueue(aNewLine);
        }

        public IEnumerable<string> Lines { get { return mLines; } }
        
        public int MaxLineCount {
            get;
            set;
        }
    }
}
