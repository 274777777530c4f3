namespace Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors
{
    /// <summary>
    /// Connector of a check box; the checked state is Value.
    /// </summary>
    public interface ICheckBoxLogicConnectionComponent : IBaseCheckBoxLogicConnectionComponent
    {
    }
}
