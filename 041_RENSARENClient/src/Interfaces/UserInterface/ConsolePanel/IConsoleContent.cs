/*
 * Line store contract: AddLine, an enumerable Lines view, and a settable MaxLineCount.
 */
using System.Collections.Generic;

namespace RENSAREN.Client.Interfaces.UserInterface.ConsolePanel
{
    public interface IConsoleContent
    {
        void AddLine(string aNewLine);
        IEnumerable<string> Lines { get; }
        int MaxLineCount { get; set; }
    }
}
