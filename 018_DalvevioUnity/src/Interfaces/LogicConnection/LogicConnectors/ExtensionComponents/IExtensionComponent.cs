/*
 * View half of an optional extension: named, disposable, and linked to its logic and to the main
 * connector component.
 */
using System;

namespace Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ExtensionComponents
{
    public interface IExtensionComponent : IDisposable
    {
        string ComponentName { get; }

        IExtensionComponentLogic ComponentLogic { get; set; }

        ILogicConnectorComponent MainConnector { get; set; }
    }
}
