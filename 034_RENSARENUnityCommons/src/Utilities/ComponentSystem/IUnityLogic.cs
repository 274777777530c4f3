/*
 * Logic side of the connector pair, holding a settable reference to its connector.
 */
namespace RENSAREN.UnityCommons.Utilities.ComponentSystem
{
    public interface IUnityLogic
    {
        IUnityConnector Connector { get; set; }
    }
}
