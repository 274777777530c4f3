/*
 * Panel element that forwards clipping, depth, alpha and widget settings to its connection
 * component. InitializeDraggable must run before DraggablePanel is usable. It wraps the panel's
 * UIScrollView in a LogicDraggablePanel whose callback keeps a target element inside the panel
 * bounds. The panel reports no content components of its own.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ContentComponents;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Enums;
using RENSAREN.Core.Compability.Logging;
using System.Collections.Generic;
using UnityEngine;

namespace Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements
{
    public class LogicPanel : ALogicElement, ILogicPanel
    {
        /// <summary>
        /// Returns the private ConnectorComponent below, which already performs the cast, so both
        /// names reach the same component.
        /// </summary>
        private IPanelLogicConnectionComponent ConnectionComponent
        {
            get { return ConnectorComponent; }
        }

        public LogicPanel(ILogicElement parent, string path)
            : base(parent, path)
        {
        }

        public bool StaticWidgets
        {
            get { return ConnectionComponent.StaticWidgets; }
            set { ConnectionComponent.StaticWidgets = value; }
        }

        public Clipping Clipping
        {
            get { return ConnectionComponent.Clipping; }
            set { ConnectionComponent.Clipping = value; }
        }

        public Vector4 ClipRange
        {
            get { return ConnectionComponent.ClipRange; }
            set { ConnectionComponent.ClipRange = value; }
        }

        public Vector2 ClipSoftness
        {
            get { return ConnectionComponent.ClipSoftness; }
            set { ConnectionComponent.ClipSoftness = value; }
        }

        /// <summary>
        /// Stays null until InitializeDraggable finds a UIScrollView, and is set only there.
        /// </summary>
        public ILogicDraggablePanel DraggablePanel { get; private set; }

        public int Depth
        {
            get { return ConnectorComponent.Depth; }
            set { ConnectorComponent.Depth = value; }
        }

        public float Alpha
        {
            get { return ConnectorComponent.Alpha; }
            set { ConnectorComponent.Alpha = value; }
        }


        private IPanelLogicConnectionComponent ConnectorComponent
        {
            get { return base.ConnectorComponent as IPanelLogicConnectionComponent; }
        }



        /// <summary>
        /// The lambda captures target, so the target's GameObject transform is looked up each time
        /// the callback runs, not when the callback is created. Without a UIScrollView on the
        /// panel's GameObject, an error is logged and DraggablePanel keeps its previous value.
        /// </summary>
        public void InitializeDraggable(ILogicElement target)
        {
            var scrollView = ConnectorComponent.GameObject.GetComponent<UIScrollView>();
            if( scrollView != null)
            {
                DraggablePanel = new LogicDraggablePanel(scrollView, () => ConnectorComponent.ConstraintTargetToBounds(target.ConnectorComponent.GameObject.transform, true));
            }
            else
            {
                Logger.Error("LogicPanel.InitializeDraggable(): No UIScrollView found! This may not happen. Path={0}", this.Path);
            }
        }

        protected override IEnumerable<IBaseContentComponent> BaseContentComponents
        {
            get
            {
                // Returns a new empty array on each read, so callers get nothing to iterate.
                return new IBaseContentComponent[0];
            }
        }
    }
}
