/*
 * Connector side of a two-way link: setting Logic stores it and sets that logic's Connector to
 * this connector, so a null value throws NullReferenceException.
 */
namespace RENSAREN.UnityCommons.Utilities.LogicConnection
{
    public class AUnityConnector : ComponentSystem.IUnityConnector
    {
        private ComponentSystem.IUnityLogic mLogic;

        public ComponentSystem.IUnityLogic Logic
        {
            get { return mLogic; }
            set
            {
                mLogic = value;
                mLogic.Connector = this;
            }
        }
    }
}
