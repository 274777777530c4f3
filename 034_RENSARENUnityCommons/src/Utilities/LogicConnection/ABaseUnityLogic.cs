/*
 * Typed view of AUnityLogic whose constructor registers itself as the connector's Logic; with an
 * AUnityConnector, that setter also sets this object's Connector back, linking both sides.
 */
namespace RENSAREN.UnityCommons.Utilities.LogicConnection
{
    public class ABaseUnityLogic<T> : AUnityLogic where T : ComponentSystem.IUnityConnector
    {
        public new T Connector
        {
            get { return (T) base.Connector; }
            set { base.Connector = value; }
        }

        protected ABaseUnityLogic(T connector)
        {
            connector.Logic = this;
        }
    }
}
