/*
 * Hosts debug tabs, added by name or registered with a scene object, in a console that can be
 * toggled and given a command processor.
 */
using RENSAREN.Core.Compatibility.CommandProcessing;
using UnityEngine;

namespace RENSAREN.Client.Debugging
{
    public interface IDebugMenuConsole
    {
        ICommandProcessor CommandProcessor { get; set; }
        void AddTab(string name, IDebugTab tab);
        void RegisterTab(GameObject tabObject, IDebugTab tab);
        void Toggle();
    }
}
