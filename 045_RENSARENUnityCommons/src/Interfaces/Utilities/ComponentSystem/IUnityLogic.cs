/*
 * Holds a settable link to its connector, pairing with IUnityConnector.Logic.
 */
namespace RENSAREN.UnityCommons.Interfaces.Utilities.ComponentSystem
{
    public interface IUnityLogic
    {
        IUnityConnector Connector { get; set; }
    }
}
