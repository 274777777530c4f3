/*
 * Connector whose content can be initialized from a localization reference string.
 */
namespace Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors
{
    public interface ILocalizedConnectorComponent : ILogicConnectorComponent
    {
        void InitializeFromLocalization();

        string LocalizationReference { get; set; }
    }
}
