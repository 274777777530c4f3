/*
 * Holds a settable link to logic, the counterpart of IUnityLogic.Connector.
 */
namespace RENSAREN.UnityCommons.Interfaces.Utilities.ComponentSystem
{
    public interface IUnityConnector
    {
        IUnityLogic Logic { get; set; }
    }
}
