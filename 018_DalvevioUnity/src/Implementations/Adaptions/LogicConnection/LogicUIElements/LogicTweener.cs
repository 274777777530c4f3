/*
 * Drives a tween from logic code: Play and Reset go to the connector, Stop disables the element,
 * and Finished subscribes callbacks on the connector. When no tweener connector is present, adding
 * a Finished callback logs an error and invokes that callback at once instead.
 */
namespace Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements
{
    using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicConnectors;
    using Dalvevio.Unity.Interfaces.LogicConnection;
    using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors;
    using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ContentComponents;
    using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
    using Dalvevio.Unity.NGUI.Internal;

    using global::RENSAREN.Core.Compability.Logging;

    public class LogicTweener : ALogicElement, ILogicTweener
    {
        public LogicTweener(ILogicElement parent, string path) : base(parent, path)
        {
        }

        protected override System.Collections.Generic.IEnumerable<IBaseContentComponent> BaseContentComponents
        {
            get
            {
                // Returns a fresh empty array on each call, since the tweener contributes no
                // content.
                return new IBaseContentComponent[0];
            }
        }

        private ITweenerLogicConnectionComponent ConnectorComponent
        {
            get
            {
                return base.ConnectorComponent as ITweenerLogicConnectionComponent;
            }
        }

        public void Play(bool forward)
        {
            this.ConnectorComponent.Play(forward);
        }

        public void Reset()
        {
            this.ConnectorComponent.ResetTween();
        }

        /// <summary>
        /// Stops by disabling the whole element instead of calling the connector.
        /// </summary>
        public void Stop()
        {
            this.IsEnabled = false;
        }

        public event EventDelegate.Callback Finished
        {
            add
            {
                // Without a tweener connector the callback runs immediately, so a caller waiting
                // on Finished still proceeds; the logged error names the element's Path.
                if (this.ConnectorComponent != null)
                {
                    this.ConnectorComponent.Finished += value;
                }
                else
                {
                    Logger.Error("Finished callback not added to {0}", this.Path);
                    value();
                }
            }

            remove
            {
                this.ConnectorComponent.Finished -= value;
            }
        }
    }
}
