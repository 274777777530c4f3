/*
 * Pairs a MonoBehaviour extension component with its logic object. The generic subclass accepts
 * only logic of type T, points the logic back at this component, and, when replacing existing
 * logic, swaps the entry registered under ComponentName in the old logic's main connector. A first
 * assignment is not registered with any main connector.
 */
using System;

using Dalvevio.Unity.Interfaces.LogicConnection;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ExtensionComponents;
using UnityEngine;

namespace Dalvevio.Unity.Implementations.Adaptions.LogicConnection.ExtensionComponents
{
    /// <inheritdoc cref="IExtensionComponent" />
    public abstract class AnExtensionComponent : MonoBehaviour, IExtensionComponent
    {
        protected IExtensionComponentLogic mLogic;

        #region Implementation of IExtensionComponent

        public abstract string ComponentName { get; }

        public IExtensionComponentLogic ComponentLogic
        {
            get { return ComponentLogicInternal; }
            set { ComponentLogicInternal = value; }
        }

        protected abstract IExtensionComponentLogic ComponentLogicInternal { get; set; }

        public ILogicConnectorComponent MainConnector { get; set; }

        #endregion

        #region Implementation of IDisposable

        public abstract void Dispose();

        #endregion
    }

    /// <inheritdoc cref="AnExtensionComponent" />
    /// <typeparam name="T">Type of the ExtensionComponentLogic that has to be used</typeparam>
    public abstract class ABaseExtensionComponent<T> : AnExtensionComponent
        where T : IExtensionComponentLogic
    {
        /// <summary>
        /// Hides the base property with a typed view; reads cast what ComponentLogicInternal
        /// stored, and writes go through its type check.
        /// </summary>
        public new T ComponentLogic
        {
            get { return (T) base.ComponentLogic; }
            set { base.ComponentLogic = value; }
        }

        protected override IExtensionComponentLogic ComponentLogicInternal
        {
            get { return mLogic; }
            set
            {
                // null is not T either, so assigning null throws as well.
                if (!(value is T))
                {
                    throw new ArgumentException("value");
                }

                // Set connection references between logic and this component
                value.ConnectorComponent = this;

                // On replacement, the old logic's MainLogic drops the entry under ComponentName
                // and receives the new logic; the new logic's MainLogic is not set here.
                if (mLogic != null)
                {
                    mLogic.MainLogic.RemoveOptionalComponent(ComponentName);
                    mLogic.MainLogic.AddOptionalComponent(value);
                }

                mLogic = value;
            }
        }
    }
}
