/*
 * Logic side of the link, holding its connector in a plain property.
 */
namespace RENSAREN.UnityCommons.Utilities.LogicConnection
{
    public class AUnityLogic : ComponentSystem.IUnityLogic
    {
        public ComponentSystem.IUnityConnector Connector { get; set; }
    }
}
