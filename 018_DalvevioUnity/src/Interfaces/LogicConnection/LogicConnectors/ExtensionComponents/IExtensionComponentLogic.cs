/*
 * Logic half of an extension: named, and linked to the main logic connector and to its view
 * component.
 */
namespace Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ExtensionComponents
{
    public interface IExtensionComponentLogic
    {
        string ComponentName { get; }

        ILogicConnector MainLogic { get; set; }

        IExtensionComponent ConnectorComponent { get; set; }
    }
}
