/*
 * Debug menu tab that shows a filterable in-game log above a command input line. Each Unity log
 * message arrives through Application.logMessageReceived and is appended to mMessages, where
 * consecutive repeats are merged into a counter. OnWindowGui draws, in order, the copy button and
 * filter toggles, the coloured log, the history index, the input box and the Execute button. Keys
 * are read in DrawInputBox: Return runs OnEnter, which records the command in ConsoleModuleHistory
 * and passes it to the ICommandProcessor; the arrow keys walk the history, and Tab cycles
 * completions from ICommandFinder. Toggle, bound to a debug input action, pushes or pops a debug
 * input map and opens or closes the menu.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Dalvevio.Unity.Implementations.Utilities;
using RENSAREN.UnityCommons.Input;
using RENSAREN.Core.Compatibility.CommandProcessing;
using RENSAREN.Core.Compatibility.Coverage;
using RENSAREN.Core.Compatibility.Logging;
using UnityEngine;
using Logger=RENSAREN.Core.Compatibility.Logging.Logger;
using CommandException = RENSAREN.Core.Compability.CommandProcessing.CommandException;

namespace RENSAREN.Client.Debugging.Modules
{
    [IgnoreForCoverage]
    public class ConsoleModule : IDebugMenuModule, IPresentationLayer
    {
        private readonly ICommandFinder mCommandFinder;
        private readonly IInputManager mInputManager;
        private readonly ICommandProcessor mCommandProcessor;
        /// <summary>
        /// Log entries in arrival order. Entries are only appended, and nothing in this class
        /// removes them.
        /// </summary>
        private readonly List<DisplayMessage> mMessages = new List<DisplayMessage>();

        /// <summary>
        /// Current text of the input box. It is cleared in the finally block of every OnEnter that
        /// gets past the empty check.
        /// </summary>
        private string mCommand = "";
        private readonly ConsoleModuleHistory mHistory;
        private readonly IDebugMenu mMenu;
        /// <summary>
        /// Set by OnOpen and consumed by the next DrawInputBox, so keyboard focus is requested only
        /// once per opening.
        /// </summary>
        private bool mDoFocus = false;
        /// <summary>
        /// Most recently appended entry. AddMessage compares new text against it to merge
        /// consecutive duplicates.
        /// </summary>
        private DisplayMessage mLastMessage = null;
        /// <summary>
        /// Candidates from the first Tab press. An empty list means the next Tab starts a fresh
        /// lookup; mTabCompletionIndex is the candidate currently shown.
        /// </summary>
        private List<string> mTabCompletions = new List<string>();
        private int mTabCompletionIndex = 0;

        /// <summary>
        /// Screen rect of the input box, captured during Repaint. The history overlay is positioned
        /// above it.
        /// </summary>
        private Rect mCommandInputPosition;
        private IDisposable mInputActions;
        /// <summary>
        /// Bit mask of the message types that are shown and copied. DrawLogFilters has no toggle
        /// for Command, so echoed commands stay visible whatever the user filters.
        /// </summary>
        private MessageType mMessageTypeMask = MessageType.Command | MessageType.Fatal | MessageType.Error | MessageType.Warning | MessageType.Info | MessageType.Debug;

        /// <summary>
        /// Scroll position of the log view. ScrollDown sets y to Int32.MaxValue, far past any
        /// content height, so the view lands at the bottom.
        /// </summary>
        private Vector2 mScrollviewVect = Vector2.zero;

        /// <summary>
        /// Input map this module pushed, or null when it holds none.
        /// </summary>
        private InputMapObject mInputMapObject;

        /// <summary>
        /// True after Toggle opened the console and false after Toggle closed it.
        /// OnActiveInputMapChanged reads it.
        /// </summary>
        private bool mEnabled;

        public ConsoleModule(ICommandProcessor commandProcessor, IDebugMenu menu, ICommandFinder commandFinder, IInputManager inputManager)
        {
            mCommandProcessor = commandProcessor;
            mMenu = menu;
            mCommandFinder = commandFinder;
            mInputManager = inputManager;
            mHistory = new ConsoleModuleHistory();

            // The subscription is made at construction, so log messages are collected even while
            // the menu is closed.
            Application.logMessageReceived += OnLogMessageReceived;
            mInputActions = mInputManager.Register(
                new InputActionDelegate(RewiredConsts.Action.Debug_OpenDebugMenuOnPC, data => Toggle())
                );
            mInputManager.ActiveInputMapChanged += OnActiveInputMapChanged;
        }

        /// <summary>
        /// Toggle only pops the debug map when that map is on top, so a closed console can leave
        /// its map buried under another. When that map becomes active again while mEnabled is
        /// false, this handler pops it and forgets it.
        /// </summary>
        private void OnActiveInputMapChanged(InputMapObject activeMap)
        {
            if (!ReferenceEquals(activeMap, mInputMapObject))
                return;

            if (!mEnabled)
            {
                mInputManager.PopMap(mInputMapObject);
                mInputMapObject = null;
            }
        }

        public void Start()
        {
        }

        public void Update()
        {
        }

        /// <summary>
        /// The overlay is drawn last so it appears over the controls laid out before it.
        /// </summary>
        public void OnWindowGui()
        {
            using (new GUILayout.HorizontalScope())
            {
                if (GUILayout.Button("Copy log to clipboard"))
                {
                    // TextEditor is used to reach the system clipboard: select all of the text,
                    // then copy. Only messages passing the current filter mask are copied.
                    var textEditor = new TextEditor {text = GetFilteredLogText()};
                    textEditor.SelectAll();
                    textEditor.Copy();
                }

                DrawLogFilters();
            }
            DrawTextArea();

            using (new GUILayout.HorizontalScope())
            {
                mHistory.DrawIndex();
                DrawInputBox();
                DrawExecuteButton();
            }
            mHistory.DrawOverlay(mCommandInputPosition, mCommand);
        }

        public void OnOpen()
        {
            mDoFocus = true;
        }

        /// <summary>
        /// Command feedback goes to the default logger at Info level instead of being added to
        /// mMessages directly.
        /// </summary>
        public void PresentStringFeedback(string feedback, params object[] arg)
        {
            Logger.Default.Info(feedback, arg);
        }

        void OnLogMessageReceived(string condition, string stacktrace, LogType type)
        {
            AddMessage((string)LogMessage.Create(condition), MessageTypeToUnity(type));
        }

        /// <summary>
        /// Replaces whatever is in the input box and takes the same path as pressing Return, so the
        /// command is echoed, stored in history and cleared.
        /// </summary>
        public void Execute(string command)
        {
            mCommand = command;
            OnEnter();
        }

        /// <summary>
        /// Merging compares text only, not type. For example, the sequence "A", "A", "B", "A" gives
        /// the entries A (Occurences 2), B and A. Every call scrolls the view to the bottom.
        /// </summary>
        private void AddMessage(string message, MessageType type)
        {
            var displayMessage = new DisplayMessage(message, type);
            if (mLastMessage == null || message != mLastMessage.Message)
            {
                mMessages.Add(displayMessage);
                mLastMessage = displayMessage;
            }
            else
            {
                mLastMessage.Occurences++;
            }

            ScrollDown();
        }

        void DrawLogFilters()
        {
            using (new GUILayout.HorizontalScope())
            {
                DrawMessageTypeToggle(MessageType.Fatal);
                DrawMessageTypeToggle(MessageType.Error);
                DrawMessageTypeToggle(MessageType.Warning);
                DrawMessageTypeToggle(MessageType.Info);
                DrawMessageTypeToggle(MessageType.Debug);
            }
        }

        /// <summary>
        /// When the user changes a checkbox, XOR flips just that bit. For example, mask 0b111111
        /// with Warning (8) unchecked becomes 0b110111.
        /// </summary>
        private void DrawMessageTypeToggle(MessageType messageType)
        {
            var hadType = ((mMessageTypeMask & messageType) > 0);
            var hasType = GUILayout.Toggle(hadType, messageType.ToString());

            if (hadType != hasType)
            {
                mMessageTypeMask ^= messageType;
            }
        }

        void DrawFilteredMessages()
        {
            // A single style is reused for every entry, and its colour is reset for each entry
            // from ColorLookup.
            var labelStyle = new GUIStyle { normal = { textColor = Color.white } };
            foreach (var entry in mMessages)
            {
                if ((entry.MessageType & mMessageTypeMask) != 0)
                {
                    labelStyle.normal.textColor = ColorLookup(entry.MessageType);
                    // Merged repeats get a count prefix, so three identical messages show as "[x3]
                    // text".
                    if (entry.Occurences < 2)
                    {
                        GUILayout.Label(entry.Message, labelStyle);
                    }
                    else
                    {
                        GUILayout.Label(string.Format("[x{0}] {1}", entry.Occurences, entry.Message), labelStyle);
                    }
                }
            }
        }

        /// <summary>
        /// Builds one line per visible entry in the form "[Error]message", applying the same mask
        /// as DrawFilteredMessages.
        /// </summary>
        string GetFilteredLogText()
        {
            var builder = new StringBuilder();
            foreach (var entry in mMessages)
            {
                if ((entry.MessageType & mMessageTypeMask) != 0)
                {
                    builder.Append('[');
                    builder.Append(entry.MessageType);
                    builder.Append(']');
                    builder.AppendLine(entry.Message);
                }
            }
            return builder.ToString();
        }

        /// <summary>
        /// Expects a single flag value. Any combination of flags falls to the default and is drawn
        /// white.
        /// </summary>
        static Color ColorLookup(MessageType type)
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
                default:
                    return Color.white;
            }
        }

        void DrawTextArea()
        {
            using (new GUILayout.VerticalScope("Box"))
            {
                using (var scope = new GUILayout.ScrollViewScope(mScrollviewVect))
                {
                    // The scroll position is written back each frame so that the user's scrolling
                    // persists between GUI passes.
                    mScrollviewVect = scope.scrollPosition;
                    DrawFilteredMessages();
                }
            }
        }

        /// <summary>
        /// Called before the text field is drawn, so these keys are handled before the field sees
        /// the event.
        /// </summary>
        void CheckSpecialKeys()
        {
            // An empty input box always clears completion state, whatever the event type.
            if (string.IsNullOrEmpty(mCommand))
            {
                ResetTabCompletion();
            }

            if (Event.current.type != EventType.keyDown)
                return;

            switch (Event.current.keyCode)
            {
                case KeyCode.Return:
                    OnEnter();
                    return;
                case KeyCode.UpArrow:
                    HistoryBack();
                    // Consuming the arrow events stops the text field from also moving its caret.
                    Event.current.Use();
                    return;
                case KeyCode.DownArrow:
                    HistoryForward();
                    Event.current.Use();
                    return;
                case KeyCode.Tab:
                    TabCompletion();
                    return;
                // Backspace and Delete only reset completion and then break without consuming the
                // event, so the text field still deletes the character.
                case KeyCode.Backspace:
                case KeyCode.Delete:
                    ResetTabCompletion();
                    break;
                default:
                    return;
            }
        }

        void HistoryBack()
        {
            mCommand = mHistory.ChangeIndex(-1, mCommand);
        }

        void HistoryForward()
        {
            mCommand = mHistory.ChangeIndex(1, mCommand);
        }

        /// <summary>
        /// The trimmed command is echoed and added to history before it runs, so failing commands
        /// are recorded as well. An unknown command logs a hint, bad arguments show that command's
        /// help, and any other CommandException becomes a warning. Exceptions of other types
        /// propagate, but the finally block still clears the input.
        /// </summary>
        void OnEnter()
        {
            mCommand = mCommand.Trim();
            if (string.IsNullOrEmpty(mCommand))
                return;

            AddMessage(mCommand, MessageType.Command);
            mHistory.OnExecute(mCommand);

            try
            {
                mCommandProcessor.Execute(mCommand);
            }
            catch (CommandNotFoundException e)
            {
                Logger.Default.Info(e.Message + " Use 'displayall' or 'help' to show all commands.");
            }
            catch (CommandInvalidArgumentsException e)
            {
                Logger.Default.Info(e.Message);
                mCommandProcessor.DisplayHelp(e.CommandName);
            }
            catch (CommandException e)
            {
                Logger.Default.Warning(e.Message);
            }
            finally
            {
                mCommand = "";
                ResetTabCompletion();
            }
        }

        void ScrollDown()
        {
            mScrollviewVect.y = Int32.MaxValue;
        }

        void ResetTabCompletion()
        {
            mTabCompletions.Clear();
            mTabCompletionIndex = 0;
        }

        /// <summary>
        /// The first Tab stores the candidate list and inserts the first candidate plus a space.
        /// Each later Tab advances through the stored list and wraps around. For example, with
        /// [giveitem, giveskill], successive presses give "giveitem ", "giveskill ", then "giveitem
        /// ". Later lookups are used only to check that some completion exists. A list with one
        /// candidate leaves the text unchanged on later presses.
        /// </summary>
        void TabCompletion()
        {
            var cmdString = mCommand.Trim();
            if (string.IsNullOrEmpty(cmdString))
                return;

            var completions = mCommandFinder.AutoComplete(cmdString);
            if (!completions.Any())
                return;

            if (mTabCompletions.Count == 0)
            {
                mTabCompletions = completions;
                mCommand = completions.FirstOrDefault() + " ";
                mTabCompletionIndex = 0;
            }
            else if (mTabCompletions.Count > 1)
            {
                mTabCompletionIndex++;
                if ((mTabCompletions.Count - 1) < mTabCompletionIndex)
                {
                    mTabCompletionIndex = 0;
                }
                mCommand = mTabCompletions[mTabCompletionIndex] + " ";
            }

            SetCursorToEndOfTextBox();
        }

        /// <summary>
        /// Moves the caret of the focused text field to the end, so typing continues after the
        /// inserted space.
        /// </summary>
        void SetCursorToEndOfTextBox()
        {
            var editor = (TextEditor)GUIUtility.GetStateObject(typeof(TextEditor), GUIUtility.keyboardControl);
            editor.MoveTextEnd();
        }

        void DrawInputBox()
        {
            CheckSpecialKeys();

            GUI.SetNextControlName("ConsoleInput");

            // Captured after CheckSpecialKeys, so text changed by Tab or history does not count as
            // an edit. Only typing in the field resets the completions.
            var oldMessage = mCommand;

            mCommand = GUILayout.TextField(mCommand);

            // GetLastRect returns the real layout rect only in the Repaint event, so the position
            // is stored only then.
            if (Event.current.type == EventType.Repaint)
                mCommandInputPosition = GUILayoutUtility.GetLastRect();

            if (oldMessage != mCommand)
            {
                ResetTabCompletion();
            }

            if (!mDoFocus)
                return;

            GUI.FocusControl("ConsoleInput");
            mDoFocus = false;
        }

        void DrawExecuteButton()
        {
            if (GUILayout.Button("Execute", GUILayout.MaxWidth(75f)))
            {
                OnEnter();
            }
        }

        /// <summary>
        /// Opening pushes the DebugMenu input map. Closing pops that map only when it is on top;
        /// otherwise it stays recorded, and OnActiveInputMapChanged pops it later. In both cases
        /// the menu is toggled and this tab is selected.
        /// </summary>
        public void Toggle()
        {
            if (mInputMapObject == null)
            {
                mInputMapObject = mInputManager.PushMap(RENSAREN.UnityCommons.Input.InputMaps.InputMaps.DebugMenu);
                mEnabled = true;
            }
            else
            {
                if (ReferenceEquals(mInputManager.GetCurrentInputMapObject(), mInputMapObject))
                {
                    mInputManager.PopMap(mInputMapObject);
                    mInputMapObject = null;
                }

                mEnabled = false;
            }

            mMenu.Toggle();
            mMenu.SetActiveTab(this);
        }

        /// <summary>
        /// Assert maps to Fatal, Exception to Error, and any unlisted LogType also to Error.
        /// </summary>
        private MessageType MessageTypeToUnity(LogType logType)
        {
            switch (logType)
            {
                case LogType.Assert: return MessageType.Fatal;
                case LogType.Error: return MessageType.Error;
                case LogType.Exception: return MessageType.Error;
                case LogType.Log: return MessageType.Info;
                case LogType.Warning: return MessageType.Warning;
                default: return MessageType.Error;
            }
        }

        /// <summary>
        /// Each member is a distinct bit, so members can be combined in mMessageTypeMask and tested
        /// with bitwise AND.
        /// </summary>
        [Flags]
        enum MessageType : byte
        {
            Command = 1,
            Fatal = 2,
            Error = 4,
            Warning = 8,
            Info = 16,
            Debug = 32
        };

        /// <summary>
        /// One log line. Occurences starts at 1 and is incremented by AddMessage for each identical
        /// message that directly follows.
        /// </summary>
        class DisplayMessage
        {
            public MessageType MessageType { get; private set; }
            public string Message { get; private set; }
            public int Occurences { get; set; }

            public DisplayMessage(string message, MessageType messageType)
            {
                Message = message;
                MessageType = messageType;
                Occurences = 1;
            }
        }
    }
}
