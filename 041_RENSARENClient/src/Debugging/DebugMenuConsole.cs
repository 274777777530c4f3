/*
 * Builds a debug panel under the scene's DefaultCanvas and lets callers add tabs, each a button
 * bound to an IDebugTab whose content is anchored into the panel's shared content area. A
 * registered Debug_Toggle_UI input action shows or hides the panel. Showing it selects the first
 * tab button and pushes the debug input map. Hiding it reselects an active Selectable in the scene
 * and pops that map. Clicking a tab button disables every tab and then enables the clicked one.
 * CommandProcessor must be set before tabs are added, since each tab receives the value held at
 * that moment.
 */
using RENSAREN.Core.Compatibility.CommandProcessing;
using RENSAREN.UnityCommons.Input;
using RENSAREN.UnityCommons.Input.InputMaps;
using RENSAREN.UnityCommons.Visualization.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using RENSAREN.Client.UIController;
using RENSAREN.Client.UserInterface;
using UnityEngine;

namespace RENSAREN.Client.Debugging
{
    public class DebugMenuConsole : IDebugMenuConsole
    {
        public ICommandProcessor CommandProcessor { get; set; }

        private readonly IInputManager mInputManager;
        private readonly DebugPanelView mDebugPanelView;
        private InputMapObject mInputMapObject;
        /// <summary>
        /// Maps each tab button view to the tab it shows; AddTab and RegisterTab skip any tab whose
        /// name matches an existing button's GameObject name.
        /// </summary>
        private readonly Dictionary<DebugPanelView.DebugTabView, IDebugTab> mModules = new Dictionary<DebugPanelView.DebugTabView, IDebugTab>();

        public DebugMenuConsole(IInputManager inputManager)
        {
            mInputManager = inputManager;

            // Requires an active object named DefaultCanvas in the scene to parent the panel to.
            var main = GameObject.Find("DefaultCanvas");
            mDebugPanelView = new DebugPanelView();
            mDebugPanelView.gameObject.transform.SetParent(main.transform, false);
            // The panel starts hidden, and the template tab button is hidden so that only its
            // clones appear as tabs.
            mDebugPanelView.gameObject.SetActive(false);
            mDebugPanelView.DebugTab.gameObject.SetActive(false);

            // Binds the toggle action once for the console's lifetime; every press flips the panel
            // between shown and hidden.
            inputManager.Register(new InputActionDelegate(RewiredConsts.Action.Debug_Toggle_UI, data => Toggle()));
        }

        public void AddTab(string name, IDebugTab debugTab)
        {
            // A second tab with a name already in use is ignored silently, and the first
            // registration is kept.
            if (mModules.Keys.Any(v => v.gameObject.name == name))
            {
                return;
            }
            
            // Clones the hidden template button and activates the copy, so the template itself
            // stays hidden.
            var tab = new DebugPanelView.DebugTabView(mDebugPanelView.DebugTab.CloneAndActivate());
            tab.gameObject.name = name;
            tab.Text.Text = name;
            debugTab.AnchorToParent(mDebugPanelView.Content);
            // Copies the current processor reference, so setting CommandProcessor later does not
            // reach tabs that were already added.
            debugTab.CommandProcessor = CommandProcessor;
            tab.Button.onClick.AddListener(() => OnDebugTabChanged(tab));
            mModules.Add(tab, debugTab);
        }

        /// <summary>
        /// Unlike AddTab, this uses an existing GameObject as the tab button instead of cloning the
        /// template, and keeps that object's name.
        /// </summary>
        public void RegisterTab(GameObject tabObject, IDebugTab debugTab)
        {
            if (mModules.Keys.Any(v => v.gameObject.name == tabObject.name))
            {
                return;
            }

            var tab = new DebugPanelView.DebugTabView(tabObject);
            tab.Text.Text = tabObject.name;
            debugTab.AnchorToParent(mDebugPanelView.Content);
            debugTab.CommandProcessor = CommandProcessor;
            tab.Button.onClick.AddListener(() => OnDebugTabChanged(tab));
            mModules.Add(tab, debugTab);
        }

        public void Toggle()
        {
            mDebugPanelView.gameObject.SetActive(!mDebugPanelView.gameObject.activeSelf);

            if (mDebugPanelView.gameObject.activeSelf)
            {
                //focus the debug menu in the UI
                var activeTab = mModules.First();
                // Selects the button of the dictionary's first entry; First throws
                // InvalidOperationException when no tab has been added yet.
                UnityEventSystem.Instance.SetSelectedUIElement(activeTab.Key.gameObject);
                // Keeps the handle of the pushed map so that the matching PopMap call on hide
                // removes exactly this map.
                mInputMapObject = mInputManager.PushMap(InputMaps.DebugMenu);
            }
            else
            {
                //focus the previously selected game object in the scene

                var activeTab = UnityEngine.Object.FindObjectsOfType<UnityEngine.UI.Selectable>().FirstOrDefault(p => p.gameObject.activeSelf);
                // Picks any active Selectable found in the scene, or clears the selection when
                // none exists.
                UnityEventSystem.Instance.SetSelectedUIElement(activeTab?.gameObject);
                mInputManager.PopMap(mInputMapObject);
                mInputMapObject = null;
            }
        }

        private void OnDebugTabChanged(DebugPanelView.DebugTabView tab)
        {
            // Clicking the tab that is already enabled does nothing, which avoids a disable and
            // re-enable cycle that would rebuild or reparent its content.
            if (mModules[tab].IsEnabled)
            {
                return;
            }

            foreach (var kvp in mModules)
            {
                kvp.Value.SetEnable(false);
            }

            mModules[tab].SetEnable(true);
        }
    }
}
