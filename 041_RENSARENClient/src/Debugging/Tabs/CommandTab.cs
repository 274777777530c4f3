/*
 * Debug tab offering a fixed list of console commands as buttons, built once in the constructor
 * into a hidden ListTabPanelView. Each button is named after its command. A click executes the
 * name of the currently selected UI element as the command through CommandProcessor, so the
 * button's name must match its command. The first three commands also run the optional
 * afterCommandExecution callback; ClearConsole does not. Enabling the tab moves the buttons out of
 * the hidden panel into its parent so they become visible, and disabling moves them back.
 */
using System;
using System.Collections.Generic;
using RENSAREN.Client.UIController;
using RENSAREN.Client.UserInterface;
using RENSAREN.UnityCommons.Visualization.Utilities;
using UnityEngine.Events;

namespace RENSAREN.Client.Debugging.Tabs
{
    public class CommandTab : IDebugTab
    {
        public class CommandEntry
        {
            public string Command;
            /// <summary>
            /// This is the button's whole onClick handler, including the command execution itself,
            /// not just a step run afterwards.
            /// </summary>
            public UnityAction PostCommandAction;

            public CommandEntry(string command, UnityAction postCommandAction = null)
            {
                Command = command;
                PostCommandAction = postCommandAction;
            }
        }

        public bool IsEnabled
        {
            get
            {
                return mIsEnabled;
            }
        }
        public RENSAREN.Core.Compatibility.CommandProcessing.ICommandProcessor CommandProcessor { get; set; }

        private bool mIsEnabled = false;
        private List<ListTabPanelView.ButtonView> mButtons = new List<ListTabPanelView.ButtonView>();
        private CommandEntry[] mCommandList;
        private ListTabPanelView mListTabPanelView;

        public CommandTab(string name, Action afterCommandExecution = null) {
            mCommandList = new CommandEntry[] {
                new CommandEntry("InstantWin", () => { ExecuteCommand(); afterCommandExecution?.Invoke(); }),
                new CommandEntry("InstantLoose", () => { ExecuteCommand(); afterCommandExecution?.Invoke(); }),
                new CommandEntry("SlayMyFoes", () => { ExecuteCommand(); afterCommandExecution?.Invoke(); }),
                new CommandEntry("ClearConsole", ExecuteCommand),
            };

            CreateUI();
        }

        public void SetEnable(bool enabled)
        {
            mIsEnabled = enabled;

            foreach (var button in mButtons)
            {
                if (enabled)
                {
                    // Children of the inactive panel are hidden, so moving the buttons up into the
                    // panel's parent is what makes them visible.
                    button.gameObject.transform.SetParent(mListTabPanelView.gameObject.transform.parent);
                }
                else
                {
                    button.gameObject.transform.SetParent(mListTabPanelView.gameObject.transform);
                }
            }
        }

        public void AnchorToParent(UnityEngine.Transform parent)
        {
            // The panel itself stays inactive here; only its buttons leave it when the tab is
            // enabled.
            mListTabPanelView.gameObject.transform.SetParent(parent, false);
        }

        private void CreateUI()
        {
            mListTabPanelView = new ListTabPanelView();
            mListTabPanelView.gameObject.SetActive(false);
            // The template button is hidden so that only its activated clones show.
            mListTabPanelView.Button.gameObject.SetActive(false);

            foreach (var commandEntry in mCommandList)
            {
                var newButton = new ListTabPanelView.ButtonView(mListTabPanelView.Button.CloneAndActivate());
                newButton.Text.Text = commandEntry.Command;
                newButton.gameObject.name = commandEntry.Command;
                // The button's onClick runs the entry's whole action; the button name set above is
                // what ExecuteCommand later reads back as the command.
                newButton.Button.onClick.AddListener(commandEntry.PostCommandAction);
                mButtons.Add(newButton);
            }
        }

        private void ExecuteCommand()
        {
            // Requires a selected UI element at click time, and CommandProcessor must already be
            // set, as DebugMenuConsole does when the tab is added.
            var command = UnityEventSystem.Instance.CurrentSelectedUIElement.name;
            CommandProcessor.Execute(command);
        }
    }
}
