/*
 * Holds a settable logic reference, and IUnityLogic holds one back to the connector.
 */
namespace RENSAREN.UnityCommons.Utilities.ComponentSystem
{
    public interface IUnityConnector
    {
        IUnityLogic Logic { get; set; }
    }
}
