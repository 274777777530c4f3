/*
 * Debug tab that shows one button per entry string. On a click it executes a fixed command prefix
 * joined with the name of the selected UI element. Buttons are built once from the entries in the
 * constructor, inside a hidden ListTabPanelView. Enabling moves them into the panel's parent so
 * they show, and disabling moves them back. The optional callback runs after every executed
 * command.
 */
using RENSAREN.Core.Compatibility.CommandProcessing;
using RENSAREN.Client.UIController;
using RENSAREN.Client.UserInterface;
using RENSAREN.UnityCommons.Visualization.Utilities;
using System;
using System.Collections.Generic;

namespace RENSAREN.Client.Debugging.Tabs
{
    public class ListTab : IDebugTab
    {
        public bool IsEnabled
        {
            get
            {
                return mIsEnabled;
            }
        }
        public ICommandProcessor CommandProcessor { get; set; }

        private bool mIsEnabled = false;
        private readonly string mCommand;
        private readonly List<string> mEntries;
        private readonly Action mAfterCommandExecution;

        private List<ListTabPanelView.ButtonView> mButtons = new List<ListTabPanelView.ButtonView>();
        private ListTabPanelView mListTabPanelView;

        public ListTab(string command, List<string> entries, Action afterCommandExecution = null) {
            mCommand = command;
            // The list is kept by reference, but buttons are built from it only once, so later
            // changes to the list are not shown.
            mEntries = entries;
            mAfterCommandExecution = afterCommandExecution;

            Setup();
        }

        public void SetEnable(bool enabled)
        {
            mIsEnabled = enabled;

            foreach (var button in mButtons)
            {
                if (enabled)
                {
                    // Children of the inactive panel are hidden, so moving the buttons into the
                    // panel's parent makes them visible.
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
            mListTabPanelView.gameObject.transform.SetParent(parent, false);
        }

        private void Setup()
        {
            mListTabPanelView = new ListTabPanelView();
            mListTabPanelView.gameObject.SetActive(false);
            mListTabPanelView.Button.gameObject.SetActive(false);

            foreach (var entry in mEntries)
            {                
                var newButton = new ListTabPanelView.ButtonView(mListTabPanelView.Button.CloneAndActivate());
                newButton.Text.Text = entry;
                newButton.gameObject.name = entry;
                // Every button shares the same handler; the entry is recovered from the selected
                // element's name, which was set to the entry just above.
                newButton.Button.onClick.AddListener(() => ExecuteCommand());
                mButtons.Add(newButton);
            }
        }

        private void ExecuteCommand() {
            // No separator is inserted: the prefix "GiveItem " with the entry "Sword" gives
            // "GiveItem Sword", so the prefix must end with any space it needs.
            var command = mCommand + UnityEventSystem.Instance.CurrentSelectedUIElement.name;
            CommandProcessor.Execute(command);
            mAfterCommandExecution?.Invoke();
        }
    }
}
