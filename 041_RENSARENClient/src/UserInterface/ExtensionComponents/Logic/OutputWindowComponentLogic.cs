/*
 * Console output window that echoes each entered command, runs it through the command processor
 * and shows the result. It also serves as a log sink whose messages are appended with a severity
 * prefix. Every appended line goes into the shared ConsoleContent and moves LineOffset so the last
 * five lines are shown; the label text is rebuilt from the lines after that offset. ConsoleContent
 * must be set before any line is added or the offset or label is assigned.
 */
using System.Linq;
using System.Text;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.ExtensionComponents;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Client.Interfaces.UserInterface.ConsolePanel;
using RENSAREN.Client.Interfaces.UserInterface.ExtensionComponents.Logic;
using RENSAREN.Core.Compability.CommandProcessing;
using RENSAREN.Core.Compability.Interfaces.CommandProcessing;
using RENSAREN.Core.Compability.Interfaces.Logging;

namespace RENSAREN.Client.UserInterface.ExtensionComponents.Logic
{
    public class OutputWindowComponentLogic : ABaseExtensionComponentLogic<OutputWindowComponent>, IOutputWindow
    {
        /// <summary>
        /// Prefixes placed before a line's text; COLORS_RESET is appended after the text to close
        /// the highlighting.
        /// </summary>
        private const string COMMAND_HIGHLIGHTING = "[AAAAAA]";
        private const string ERROR_HIGHLIGHTING = "(Error) [FF0000]";
        private const string WARNING_HIGHLIGHTING = "(Warning) [FFFF00]";
        private const string INFO_HIGHLIGHTING = "(Info) [00FFFF]";
        private const string DEBUG_HIGHLIGHTING = "(Info) [00FF00]";
        private const string COLORS_RESET = "[-]";

        private int mLineOffset;
        private ILogicLabel mLabel;
   
        public ILogicLabel Label
        {
            get { return mLabel; }
            set 
            {
                mLabel = value;
                // Filled at once from the current content, so ConsoleContent must already be set.
                mLabel.Text = DisplayedText;
            }
        }
        
        public ICommandProcessor CommandProcessor { get; set; }
        public IConsoleContent ConsoleContent { get; set; }

        public int LineOffset
        {
            get { return mLineOffset; }
            set 
            {
                // Clamped to between 0 and the number of lines, so an offset of -2 becomes 0 and
                // the window never skips past the end.
                mLineOffset = System.Math.Min(System.Math.Max(0, value), ConsoleContent.Lines.Count());

                if (Label != null)
                    Label.Text = DisplayedText;
            }
        }

        public void ProcessLine(string input)
        {
            AddLine(string.Format("{0}{1}{2}", COMMAND_HIGHLIGHTING, input, COLORS_RESET));
            // The command echo is added whatever IsEnabled is, but the Info messages in the
            // handlers below appear only when it is true.
            try
            {
                CommandProcessor.Execute(input);
            }
            catch (CommandNotFoundException e)
            {
                Info(new LogMessage(null, e.Message));
                // An unknown command is followed by running the displayall command.
                CommandProcessor.Execute("displayall");
            }
            catch (CommandInvalidArgumentsException e)
            {
                Info(new LogMessage(null, e.Message));
                CommandProcessor.DisplayHelp(e.CommandName);
            }
            catch (System.Exception e)
            {
                // Other failures go to the general logger as full exception text.
                Core.Compability.Logging.Logger.Error(e.ToString());    
            }

            if (Label != null)
                Label.Text = DisplayedText;
        }

        private void AddLine(string input)
        {
            ConsoleContent.AddLine(input);
            LineOffset = ConsoleContent.Lines.Count() - 5;
        }

        public string DisplayedText
        {
            get
            {
                var commandString = new StringBuilder();
                ConsoleContent.Lines.Skip(LineOffset).Apply(l => commandString.AppendLine(l));
                return commandString.ToString();
            }
        }

        public void Error(LogMessage message)
        {
            if(IsEnabled)
                AddLine(string.Format("{0}{1}{2}", ERROR_HIGHLIGHTING, message.Message, COLORS_RESET));
        }

        public void Warning(LogMessage message)
        {
            if (IsEnabled)
                AddLine(string.Format("{0}{1}{2}", WARNING_HIGHLIGHTING, message.Message, COLORS_RESET));
        }

        public void Info(LogMessage message)
        {
            if (IsEnabled)
                AddLine(string.Format("{0}{1}{2}", INFO_HIGHLIGHTING, message.Message, COLORS_RESET));
        }

        public void Debug(LogMessage message)
        {
            if (IsEnabled)
                AddLine(string.Format("{0}{1}{2}", DEBUG_HIGHLIGHTING, message.Message, COLORS_RESET));
        }

        public void Fatal(LogMessage message)
        {
            if (IsEnabled)
                AddLine(string.Format("{0}{1}{2}", ERROR_HIGHLIGHTING, message.Message, COLORS_RESET));
        }

        public bool IsEnabled { get; set; }

        public void PresentStringFeedback(string feedback, params object[] arg)
        {
            AddLine(string.Format(feedback,arg));
        }
    }
}
