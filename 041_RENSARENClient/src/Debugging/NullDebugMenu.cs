/*
 * NullDebugMenu is a debug menu that does nothing: every member has an empty body. Code can add
 * modules, tabs and toggles through the debug menu interface without a real menu existing.
 */
using System.Collections.Generic;
using RENSAREN.Client.Debugging.Modules;

namespace RENSAREN.Client.Debugging
{
    public class NullDebugMenu : IDebugMenu
    {
        public void Add(IDebugMenuModule module)
        {
        }

        public void AddTab(string tabName, IEnumerable<IDebugMenuModule> tabContent)
        {
        }

        public void AddTab(string tabName, IDebugMenuModule tabContent)
        {
        }

        public void Toggle()
        {
        }

        public void SetActiveTab(IDebugMenuModule items)
        {
        }

        public void AddMany(params IDebugMenuModule[] modules)
        {
        }
    }
}
