namespace Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors
{
    /// <summary>
    /// Connector of a radio button; built like a check box, the selected state is Value.
    /// </summary>
    public interface IRadioButtonLogicConnectionComponent : IBaseCheckBoxLogicConnectionComponent
    {
    }
}
