/*
 * Adds localization to a logic element by forwarding to its connector component, which must
 * implement ILocalizedConnectorComponent. The camera elements inherit RefreshLocalization and
 * LocalizationReference from here.
 */
namespace Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements
{
    using Dalvevio.Unity.Interfaces.LogicConnection;
    using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors;
    using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;

    public abstract class ALocalizedLogicElement : ALogicElement, ILocalizedLogicElement
    {
        protected ALocalizedLogicElement(ILogicElement parent, string path) : base(parent, path)
        {
        }

        /// <summary>
        /// Has the connector reload its content from localization; assigning LocalizationReference
        /// does not call this by itself.
        /// </summary>
        public void RefreshLocalization()
        {
            this.LocalizedConnectorComponent.InitializeFromLocalization();
        }

        public string LocalizationReference
        {
            get
            {
                return this.LocalizedConnectorComponent.LocalizationReference;
            }

            set
            {
                this.LocalizedConnectorComponent.LocalizationReference = value;
            }
        }

        /// <summary>
        /// The as-cast yields null when the connector is not a localized one, and every member
        /// above then throws NullReferenceException.
        /// </summary>
        private ILocalizedConnectorComponent LocalizedConnectorComponent
        {
            get
            {
                return this.ConnectorComponent as ILocalizedConnectorComponent;
            }
        }
    }
}
