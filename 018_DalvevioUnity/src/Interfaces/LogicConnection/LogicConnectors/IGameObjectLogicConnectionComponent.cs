namespace Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors
{
    /// <summary>
    /// Connector of a plain game object; enabling and disabling it shows and hides the object.
    /// </summary>
    public interface IGameObjectLogicConnectionComponent : ILogicConnectorComponent
    {
    }
}
