/*
 * Typed view of AUnityConnector: Logic casts the stored logic to T, and only this assembly may set
 * it.
 */
namespace RENSAREN.UnityCommons.Utilities.LogicConnection
{
    public class ABaseUnityConnector<T> : AUnityConnector where T: ComponentSystem.IUnityLogic
    {
        public new T Logic
        {
            get { return (T) base.Logic; }
            internal set { base.Logic = value; }
        }
    }
}
