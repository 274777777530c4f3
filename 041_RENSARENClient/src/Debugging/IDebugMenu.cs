/*
 * Contract for a debug menu built from IDebugMenuModule entries: modules go to the main tab singly
 * or in batches, or into named tabs, and Toggle and SetActiveTab control what is shown.
 */
using System.Collections.Generic;

using RENSAREN.Client.Debugging.Modules;

namespace RENSAREN.Client.Debugging
{
    public interface IDebugMenu
    {
        /// <summary>
        /// Adds new module to the main tab
        /// </summary>
        void Add(IDebugMenuModule module);
        void AddTab(string tabName, IEnumerable<IDebugMenuModule> tabContent);
        void AddTab(string tabName, IDebugMenuModule tabContent);
        void Toggle();
        void SetActiveTab(IDebugMenuModule items);
        void AddMany(params IDebugMenuModule[] modules);
    }
}
