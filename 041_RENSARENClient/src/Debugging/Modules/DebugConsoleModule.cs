/*
 * Acts as an in-game console: it takes log calls and command feedback, stores them as colour-coded
 * lines and passes typed commands to the command processor. Each log call and each entered command
 * goes through AddMessage, which folds consecutive repeats into one line and also feeds the
 * command history. On every GUI pass OnWindowGui draws the filter row, then the scrolling list of
 * messages that pass the current type mask, then the input box. Before the input field is drawn,
 * CheckSpecialKeys handles Enter, Tab, Home and the arrow keys. Tab completion cycles through the
 * command names fetched at construction.
 */
namespace RENSAREN.Client.Debugging.Modules
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    using Dalvevio.Core.Compatibility.AoT;

    using RENSAREN.Core.Compability.CommandProcessing;
    using RENSAREN.Core.Compability.CommandProcessing.Commands.InternalLogic;
    using RENSAREN.Core.Compability.Interfaces.CommandProcessing;
    using RENSAREN.Core.Compatibility.Coverage;
    using RENSAREN.Core.Compability.Interfaces.Logging;

    using UnityEngine;

    [IgnoreForCoverage]
    public class DebugConsoleModule : ILogger, IDebugMenuModule, IPresentationLayer
    {
        #region Fields

        /// <summary>
        /// Every stored line in arrival order; the code here only ever adds to this list and never
        /// removes from it.
        /// </summary>
        private readonly List<DisplayMessage> mMessages = new List<DisplayMessage>();
        /// <summary>
        /// Commands as they were entered, one entry per Enter, repeats included;
        /// mCommandHistoryIndex points into it for the arrow keys.
        /// </summary>
        private readonly List<string> mCommandHistory = new List<string>();
        private readonly ICommandProcessor mCommandProcessor;
        private readonly IDebugMenu mMenu;

        /// <summary>
        /// Snapshot of matches taken on the first Tab; later Tabs cycle through this list instead
        /// of matching again. It is emptied when the input is empty, when Backspace or Delete is
        /// pressed, or after a command runs.
        /// </summary>
        private List<string> mTabCompletions = new List<string>();
        private readonly List<string> mAllCommandNames = new List<string>();

        /// <summary>
        /// The newest stored entry, compared with each new message so that immediate repeats are
        /// counted instead of added.
        /// </summary>
        private DisplayMessage mLastMessage;

        /// <summary>
        /// Set by OnOpen so that the next DrawInputBox gives keyboard focus to the input field
        /// once.
        /// </summary>
        private bool mDoFocus;

        private string mCommand = "";

        private int mTabCompletionIndex;
        private int mCommandHistoryIndex;

        /// <summary>
        /// Type filters read by BuildBitmask; DrawLogFilters offers no Command toggle, so
        /// mShowCommand keeps its initial true.
        /// </summary>
        private bool mShowFatal = true;
        private bool mShowError = true;
        private bool mShowWarning = true;
        private bool mShowInfo = true;
        private bool mShowDebug = true;
        private bool mShowCommand = true;

        /// <summary>
        /// Scroll position of the message view; ScrollDown sets y very high so the next draw shows
        /// the bottom.
        /// </summary>
        private Vector2 mScrollviewVect = Vector2.zero;

        #endregion

        #region constructor

        public DebugConsoleModule(ICommandProcessor commandProcessor, IDebugMenu menu, ICommandFinder commandFinder)
        {
            this.mCommandProcessor = commandProcessor;
            this.mMenu = menu;
            // Names are fetched once here and are used only by TabCompletion.
            this.mAllCommandNames = DisplayAllCommand.GetCommandsArray(commandFinder);
        }

        #endregion

        #region methods

        /// <summary>
        /// Only an exact repeat of the preceding text is folded, and the type is not compared.
        /// Error "x", Error "x", Info "y" gives two entries: "x" with Occurences 2, then "y". "x",
        /// "y", "x" gives three entries. A repeat with a different type is counted on the earlier
        /// entry and keeps that entry's type.
        /// </summary>
        private void AddMessage(string message, MessageType type)
        {
            var displayMessage = new DisplayMessage(message, type);

            if (this.mLastMessage == null || message != this.mLastMessage.Message)
            {
                this.mMessages.Add(displayMessage);
                this.mLastMessage = displayMessage;
            }
            else
            {
                ++this.mLastMessage.Occurences;
            }

            // Every new message, folded repeats included, moves the view to the bottom.
            this.ScrollDown();

            if (type == MessageType.Command)
            {
                // The index resets to the newest entry, so the first Up shows the last command.
                this.mCommandHistory.Add(message);
                this.mCommandHistoryIndex = this.mCommandHistory.Count - 1;
            }
        }

        public void Start()
        {
        }

        public void Update()
        {
        }

        #endregion

        #region ui methods

        /// <summary>
        /// Begin and End layout calls must pair up within the pass; the copy button shares one row
        /// with the filter toggles.
        /// </summary>
        public void OnWindowGui()
        {
            GUILayout.BeginHorizontal();
            if (GUILayout.Button("Copy log to clipboard"))
            {
                // Copies only what the current filters show, using select-all and copy on a
                // temporary TextEditor.
                var log = new TextEditor { content = new GUIContent(this.GetFilteredLogText()) };
                log.SelectAll();
                log.Copy();
            }

            this.DrawLogFilters();
            GUILayout.EndHorizontal();
            this.DrawTextArea();
            this.DrawInputBox();
        }

        public void OnOpen()
        {
            this.mDoFocus = true;
        }

        private void DrawLogFilters()
        {
            GUILayout.BeginHorizontal();
            this.mShowFatal = GUILayout.Toggle(this.mShowFatal, "Fatal");
            this.mShowError = GUILayout.Toggle(this.mShowError, "Error");
            this.mShowWarning = GUILayout.Toggle(this.mShowWarning, "Warning");
            this.mShowInfo = GUILayout.Toggle(this.mShowInfo, "Info");
            this.mShowDebug = GUILayout.Toggle(this.mShowDebug, "Debug");
            GUILayout.EndHorizontal();
        }

        /// <summary>
        /// Combines the enabled types into one flags value. With only Error and Command on, the
        /// mask is 4 | 1 = 5, so a Warning (8) masks to 0 and is skipped.
        /// </summary>
        private MessageType BuildBitmask()
        {
            MessageType bitmask = 0;
            bitmask |= this.mShowFatal ? MessageType.Fatal : 0;
            bitmask |= this.mShowError ? MessageType.Error : 0;
            bitmask |= this.mShowWarning ? MessageType.Warning : 0;
            bitmask |= this.mShowInfo ? MessageType.Info : 0;
            bitmask |= this.mShowDebug ? MessageType.Debug : 0;
            bitmask |= this.mShowCommand ? MessageType.Command : 0;
            return bitmask;
        }

        private void DrawFilteredMessages()
        {
            var bitmask = this.BuildBitmask();

            // One style is reused for all labels, and its colour is switched per message.
            var rich = new GUIStyle { normal = { textColor = Color.white } };
            foreach (var v in this.mMessages)
            {
                if ((v.MessageType & bitmask) != 0)
                {
                    rich.normal.textColor = ColorLookup(v.MessageType);

                    // Folded repeats are drawn with a count prefix, for example "[x3] text".
                    if (v.Occurences < 2)
                    {
                        GUILayout.Label(v.Message, rich);
                    }
                    else
                    {
                        GUILayout.Label(string.Format("[x{0}] {1}", v.Occurences, v.Message), rich);
                    }
                }
            }
        }

        /// <summary>
        /// Each line is the type name in brackets followed by the text, for example "[Error]boom".
        /// Folded repeats appear once, without their count.
        /// </summary>
        private string GetFilteredLogText()
        {
            var builder = new StringBuilder();

            var bitmask = this.BuildBitmask();
            foreach (var message in this.mMessages)
            {
                if ((message.MessageType & bitmask) != 0)
                {
                    builder.Append('[');
                    builder.Append(message.MessageType);
                    builder.Append(']');
                    builder.AppendLine(message.Message);
                }
            }

            return builder.ToString();
        }

        /// <summary>
        /// Debug and Info share white, as does any value not listed.
        /// </summary>
        private static Color ColorLookup(MessageType type)
        {
            switch (type)
            {
                case MessageType.Command:
                    return Color.green;
                case MessageType.Debug:
                    return Color.white;
                case MessageType.Error:
                    return Color.red;
                case MessageType.Fatal:
                    return Color.magenta;
                case MessageType.Info:
                    return Color.white;
                case MessageType.Warning:
                    return Color.yellow;
            }

            return Color.white;
        }

        private void DrawTextArea()
        {
            GUILayout.BeginVertical("Box");

            this.mScrollviewVect = GUILayout.BeginScrollView(this.mScrollviewVect);

            this.DrawFilteredMessages();

            GUILayout.EndScrollView();

            GUILayout.EndVertical();
        }

        /// <summary>
        /// Clearing completion state while the input is empty makes the next Tab start a fresh
        /// match; only KeyDown events trigger the actions below.
        /// </summary>
        private void CheckSpecialKeys()
        {
            if (string.IsNullOrEmpty(this.mCommand))
            {
                this.ResetTabCompletion();
            }

            if (Event.current.type != EventType.KeyDown)
            {
                return;
            }

            switch (Event.current.keyCode)
            {
                case KeyCode.Return:
                    this.OnEnter();
                    break;
                case KeyCode.Tab:
                    this.TabCompletion();
                    break;
                case KeyCode.Home:
                    // Home toggles the whole debug menu, not just this module.
                    this.Toggle();
                    break;
                case KeyCode.UpArrow:
                    this.HistoryBack();
                    break;
                case KeyCode.DownArrow:
                    this.HistoryForward();
                    break;
                case KeyCode.Backspace:
                case KeyCode.Delete:
                    this.ResetTabCompletion();
                    break;
            }
        }

        /// <summary>
        /// Shows the entry at the current index, then steps the index back, stopping at 0. With
        /// history a, b, c (index 2), Up shows c, then b, then a, and further Ups keep showing a.
        /// </summary>
        private void HistoryBack()
        {
            if (this.mCommandHistory.Count == 0)
            {
                return;
            }

            this.mCommand = this.mCommandHistory[this.mCommandHistoryIndex];
            this.mCommandHistoryIndex = Math.Max(0, this.mCommandHistoryIndex - 1);
        }

        /// <summary>
        /// Shows the entry at the current index, then steps forward, clamped to the last entry.
        /// After reaching a at index 0, Down shows a, then b, then c, and further Downs keep
        /// showing c.
        /// </summary>
        private void HistoryForward()
        {
            if (this.mCommandHistory.Count == 0)
            {
                return;
            }

            this.mCommand = this.mCommandHistory[this.mCommandHistoryIndex];
            this.mCommandHistoryIndex = Mathf.Clamp(this.mCommandHistoryIndex + 1, 0, this.mCommandHistory.Count - 1);
        }

        /// <summary>
        /// The trimmed command is logged before it runs, which also adds it to history, so it
        /// appears even if execution throws.
        /// </summary>
        private void OnEnter()
        {
            this.mCommand = this.mCommand.Trim();

            if (string.IsNullOrEmpty(this.mCommand))
            {
                return;
            }

            this.AddMessage(this.mCommand, MessageType.Command);

            // Failures are reported in the console itself. A missing command shows as Info with a
            // hint, and invalid arguments show as Info followed by the command's help. Other
            // command errors show as a Warning, and anything else shows as an Error with the full
            // exception text.
            try
            {
                this.mCommandProcessor.Execute(this.mCommand);
            }
            catch (CommandNotFoundException cnfe)
            {
                this.Info(new LogMessage(null, cnfe.Message + " Use 'displayall' to show all commands."));
            }
            catch (CommandInvalidArgumentsException ciae)
            {
                this.Info(new LogMessage(null, ciae.Message));
                this.mCommandProcessor.DisplayHelp(ciae.CommandName);
            }
            catch (CommandException ce)
            {
                this.Warning(new LogMessage(null, ce.Message));
            }
            catch (Exception e)
            {
                this.AddMessage(e.ToString(), MessageType.Error);
            }

            // The input is cleared and completion reset after every attempt, whether or not it
            // succeeded.
            this.mCommand = "";

            this.ResetTabCompletion();
        }

        #endregion

        private void ScrollDown()
        {
            // scroll to the bottom like every other console in the world
            this.mScrollviewVect.y = int.MaxValue;
        }

        private void ResetTabCompletion()
        {
            this.mTabCompletions.Clear();
            this.mTabCompletionIndex = 0;
        }

        /// <summary>
        /// Matching is a prefix test on the trimmed input. With commands help and hide, typing "h"
        /// and pressing Tab gives "help " and stores both names. The next Tab moves to index 1,
        /// giving "hide ", and the one after wraps back to "help ". With a single match, the first
        /// Tab completes it and later Tabs leave it unchanged.
        /// </summary>
        private void TabCompletion()
        {
            if (string.IsNullOrEmpty(this.mCommand.Trim()))
            {
                return;
            }

            var possibleTabCompletions = this.mAllCommandNames.Where(cn => cn.StartsWith(this.mCommand.Trim())).ToList();

            if (!possibleTabCompletions.Any())
            {
                return;
            }

            // first time hit tab, set output to first command tab completion
            if (this.mTabCompletions.Count == 0)
            {
                this.mTabCompletions = possibleTabCompletions;
                this.mCommand = possibleTabCompletions.FirstOrDefaultAotCompatible() + " ";
                this.mTabCompletionIndex = 0;
            } // following tabs should loop the possible options
            else if (this.mTabCompletions.Count > 1)
            {
                ++this.mTabCompletionIndex;
                if (this.mTabCompletions.Count - 1 < this.mTabCompletionIndex)
                {
                    this.mTabCompletionIndex = 0;
                }

                this.mCommand = this.mTabCompletions[this.mTabCompletionIndex] + " ";
            }

            this.SetCursorToEndOfTextBox();
        }

        /// <summary>
        /// Moves the caret and selection of the focused text editor past the text, so typing
        /// continues after the inserted completion.
        /// </summary>
        private void SetCursorToEndOfTextBox()
        {
            var textEditor = (TextEditor)GUIUtility.GetStateObject(typeof(TextEditor), GUIUtility.keyboardControl);

            textEditor.selectPos = this.mCommand.Length + 1;
            textEditor.pos = this.mCommand.Length + 1;
        }

        /// <summary>
        /// Keys are handled before the field is drawn, so changes to mCommand from Enter, Tab or
        /// the arrows show in this same TextField call. Focus is requested only once after each
        /// OnOpen.
        /// </summary>
        private void DrawInputBox()
        {
            this.CheckSpecialKeys();

            GUI.SetNextControlName("ConsoleInput");
            this.mCommand = GUILayout.TextField(this.mCommand);
            if (this.mDoFocus)
            {
                GUI.FocusControl("ConsoleInput");
                this.mDoFocus = false;
            }
        }

        public bool IsEnabled { get; set; }

        /// <summary>
        /// Each logger method converts the message with its string cast and stores it under the
        /// matching type.
        /// </summary>
        public void Error(LogMessage message)
        {
            this.AddMessage((string)message, MessageType.Error);
        }

        public void Warning(LogMessage message)
        {
            this.AddMessage((string)message, MessageType.Warning);
        }

        public void Info(LogMessage message)
        {
            this.AddMessage((string)message, MessageType.Info);
        }

        public void Debug(LogMessage message)
        {
            this.AddMessage((string)message, MessageType.Debug);
        }

        public void Fatal(LogMessage message)
        {
            this.AddMessage((string)message, MessageType.Fatal);
        }

        /// <summary>
        /// Command output is formatted through LogMessage.Create and shown as Info.
        /// </summary>
        public void PresentStringFeedback(string feedback, params object[] arg)
        {
            this.Info(LogMessage.Create(feedback, arg));
        }

        /// <summary>
        /// Toggles the menu and asks it to select the tab that holds this module.
        /// </summary>
        public void Toggle()
        {
            this.mMenu.Toggle();
            this.mMenu.SetActiveTab(this);
        }

        #region classes

        /// <summary>
        /// Occurences starts at 1 and is raised by AddMessage for each immediate repeat.
        /// </summary>
        private class DisplayMessage
        {
            public MessageType MessageType { get; private set; }

            public string Message { get; private set; }

            public int Occurences { get; set; }

            public DisplayMessage(string message, MessageType messageType)
            {
                this.Message = message;
                this.MessageType = messageType;

                this.Occurences = 1;
            }
        }

        /// <summary>
        /// Single-bit values, so they can be combined into the filter mask built by BuildBitmask.
        /// </summary>
        [Flags]
        private enum MessageType : byte
        {
            Command = 1,
            Fatal = 2,
            Error = 4,
            Warning = 8,
            Info = 16,
            Debug = 32
        }

        #endregion
    }
}
