/*
 * Logic half of an extension component, holding the main connector and a back-reference to its
 * component; the generic variant exposes that reference as T and reads ComponentName from it.
 */
using Dalvevio.Unity.Interfaces.LogicConnection;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ExtensionComponents;

namespace Dalvevio.Unity.Implementations.Adaptions.LogicConnection.ExtensionComponents
{
    /// <inheritdoc cref="IExtensionComponentLogic" />
    public abstract class AnExtensionComponentLogic : IExtensionComponentLogic
    {
        #region Implementation of IExtensionComponentLogic

        public abstract string ComponentName { get; }

        public ILogicConnector MainLogic { get; set; }
        #endregion

        #region Implementation of IExtensionComponentLogic

        public IExtensionComponent ConnectorComponent { get; set; }

        #endregion
    }

    public abstract class ABaseExtensionComponentLogic<T> : AnExtensionComponentLogic
        where T : IExtensionComponent
    {
        protected internal ABaseExtensionComponentLogic()
        {
        }

        protected ABaseExtensionComponentLogic(T connector)
        {
            ConnectorComponent = connector;
        }

        public override string ComponentName
        {
            // Requires ConnectorComponent to be set; the name always comes from the component.
            get { return ConnectorComponent.ComponentName; }
        }

        public new T ConnectorComponent
        {
            // Assignments through IExtensionComponentLogic write the untyped base slot, so a
            // component that is not T makes this cast throw InvalidCastException.
            get { return (T) base.ConnectorComponent; }
            set { base.ConnectorComponent = value; }
        }
    }
}
