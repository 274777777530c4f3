/*
 * DebugMenu is a Unity IMGUI debug window made of tabs, shown or hidden by an on-screen toggle
 * button. Modules added with Add or AddMany are registered as the "General" tab in Awake. Each
 * OnGUI call draws the toggle and the window, calls the tabs' OnOpen when the menu switches from
 * off to on, and updates every module.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.Core.Compatibility.Functional;
using RENSAREN.Client.Debugging.Modules;
using UnityEngine;

namespace RENSAREN.Client.Debugging
{
    public class DebugMenu : MonoBehaviour, IDebugMenu
    {
        /// <summary>
        /// This is the window's position and size. It is replaced by the rect GUILayout.Window
        /// returns, so it persists between frames.
        /// </summary>
        private Rect mScreenRect = new Rect(30f, 50f, 600f, 400f);
        private bool mIsEnabled;
        /// <summary>
        /// This is the enabled state from the previous OnGUI call, used to detect the switch from
        /// off to on.
        /// </summary>
        private bool mWasEnabled;
        private readonly List<IDebugMenuModule> mModules = new List<IDebugMenuModule>();
        private readonly TabsContainer mTabsContainer = new TabsContainer();
       
        public void AddTab(string tabName, IEnumerable<IDebugMenuModule> tabContent)
        {
            mTabsContainer.AddTab(tabName, tabContent);
        } 

        public void AddTab(string tabName, IDebugMenuModule tabContent)
        {
            mTabsContainer.AddTab(tabName, new IDebugMenuModule[]{ tabContent });
        }

        public void Add(IDebugMenuModule module)
        {
            mModules.Add(module);
        }

        public void AddMany(params IDebugMenuModule[] modules)
        {
            mModules.AddMany(modules);
        }

        [UsedImplicitly]
        private void Awake()
        {
            // Only modules added before Awake runs are certain to be part of the "General" tab.
            mTabsContainer.AddTab("General", mModules);
        }

        [UsedImplicitly]
        private void Start()
        {
            mTabsContainer.Update();
        }

        [UsedImplicitly]
        public void OnGUI()
        {
            GUILayout.Space(20.0f);
            mIsEnabled = GUILayout.Toggle(mIsEnabled, "Debug Menu", new GUIStyle("Button"));
            // Window id 1 identifies this window to IMGUI. OnDebugWindow draws the active tab's
            // content.
            if (mIsEnabled) mScreenRect = GUILayout.Window(1, mScreenRect, OnDebugWindow, "Debug Menu");

            // OnOpen fires once per opening. This covers both the button and Toggle, because both
            // are seen here on the next OnGUI call.
            if (!mWasEnabled && mIsEnabled)
                mTabsContainer.OnOpen();

            mWasEnabled = mIsEnabled;

            // Module updates run even while the menu is hidden. Unity can call OnGUI several times
            // per frame, so they can run more than once per frame.
            mModules.Apply(m => m.Update());
        }

        private void OnDebugWindow(int id)
        {
            mTabsContainer.OnWindowGui();
        }

        /// <summary>
        /// This only flips the flag. The window appears, and OnOpen fires, on the next OnGUI call.
        /// </summary>
        public void Toggle()
        {
            mIsEnabled = !mIsEnabled;
        }

        public void SetActiveTab(IDebugMenuModule item)
        {
            mTabsContainer.SetActiveTab(item);
        }
    }
}
