/*
 * Groups debug modules under named tabs and forwards Start, Update, OnWindowGui and OnOpen only to
 * the modules of the selected tab. The selection is an index into mTabNames, which is rebuilt from
 * the dictionary keys on each AddTab. The toolbar or a SetActiveTab overload changes the
 * selection, and each change calls OnOpen on the newly selected tab's modules. At least one tab
 * must be added before any forwarding call, because mTabNames stays null until then.
 */
namespace RENSAREN.Client.Debugging.Modules
{
    using System.Collections.Generic;
    using System.Linq;

    using Dalvevio.Core.Compatibility.AoT;
    using Dalvevio.Core.Compatibility.Functional;

    using UnityEngine;

    public class TabsContainer : IDebugMenuModule
    {
        private readonly Dictionary<string, IEnumerable<IDebugMenuModule>> mTabs = new Dictionary<string, IEnumerable<IDebugMenuModule>>();

        private string[] mTabNames;
        private int mToolbarCurrent;

        /// <summary>
        /// -1 until the first draw, so the first OnWindowGui does not count as a tab change.
        /// </summary>
        private int mToolbarLast = -1;

        public void Start()
        {
            this.mTabs[this.mTabNames[this.mToolbarCurrent]].Apply(idmm => idmm.Start());
        }

        public void Update()
        {
            this.mTabs[this.mTabNames[this.mToolbarCurrent]].Apply(idmm => idmm.Update());
        }

        public void OnWindowGui()
        {
            // The toolbar appears only when there are two or more tabs.
            if (this.mTabs.Count > 1)
            {
                this.mToolbarCurrent = GUILayout.Toolbar(this.mToolbarCurrent, this.mTabNames);
            }

            this.mTabs[this.mTabNames[this.mToolbarCurrent]].Apply(idmm => idmm.OnWindowGui());
            // When the selection changed, OnOpen runs after the new tab's first draw.
            if (this.mToolbarLast > -1 && this.mToolbarLast != this.mToolbarCurrent)
            {
                this.OnOpen();
            }

            this.mToolbarLast = this.mToolbarCurrent;
        }

        public void AddTab(string tabName, IEnumerable<IDebugMenuModule> tabContent)
        {
            // Dictionary.Add throws ArgumentException on a duplicate tab name.
            this.mTabs.Add(tabName, tabContent);
            this.mTabNames = this.mTabs.Keys.ToArray();
        }

        public void OnOpen()
        {
            this.mTabs[this.mTabNames[this.mToolbarCurrent]].Apply(iddm => iddm.OnOpen());
        }

        public void SetActiveTab(string name)
        {
            if (!this.mTabNames.ContainsAotCompatible(name))
            {
                return;
            }

            this.mToolbarLast = this.mToolbarCurrent;

            // The index is the count of names before the match, so "Memory" in ["Console",
            // "Memory", "Speed"] gives 1.
            this.mToolbarCurrent = this.mTabNames.TakeWhile(tabName => tabName != name).Count();

            this.OnOpen();
        }

        public void SetActiveTab(int number)
        {
            // Rejects indices past the last tab: with 3 tabs, a number of 3 returns early.
            if (this.mTabs.Count < number + 1)
            {
                return;
            }

            this.mToolbarLast = this.mToolbarCurrent;
            this.mToolbarCurrent = number;

            this.OnOpen();
        }

        public void SetActiveTab(IDebugMenuModule item)
        {
            if (!this.mTabs.Values.Any(v => v.ContainsAotCompatible(item)))
            {
                return;
            }

            // If the module is in several tabs, the first matching entry is selected.
            var activeTab = this.mTabs.First(kvp => kvp.Value.ContainsAotCompatible(item));
            this.SetActiveTab(activeTab.Key);
        }
    }
}
