/*
 * Logic side of a dragable, holding the start, stop and cancel handler lists that ADragable
 * raises, plus default handlers a subscriber can attach. The default cancel sends leave to the
 * hovered target and stops the drag. The default stop reparents the object under the target's
 * nearest UIAnchor. WrappedClass is what drop-target validators inspect.
 */
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.ExtensionComponents;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ExtensionComponents;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ExtensionComponents.DragAndDrop;
using UnityEngine;

namespace Dalvevio.Unity.Implementations.Adaptions.LogicConnection.ExtensionComponents.DragAndDrop
{
    public class DragableLogic : ABaseExtensionComponentLogic<ADragable>, IDragableLogic 
    {
        private OnDragStopDelegate mOnDragStopDelegate;
        private OnDragStartDelegate mOnDragStartDelegate;
        private OnDragCancelDelegate mOnDragCancelDelegate;

        /// <summary>
        /// Checks the object first and then each ancestor for a UIAnchor; returns null when none is
        /// found.
        /// </summary>
        protected UIAnchor GetAnchor(GameObject go)
        {
            var anchor = go.GetComponent<UIAnchor>();
            if (anchor)
                return anchor;

            if (go.transform.parent != null)
                return GetAnchor(go.transform.parent.gameObject);

            return null;
        }

        public virtual void DefaultCancelBehavior(DragObjectArguments args)
        {
            // Without an Owner nothing is stopped, so the object stays in drag mode after the
            // cancel.
            if (args.Source.DragAndDropConnection.Owner == null)
                return;

            if (args.Source.DragAndDropConnection.Over != null)
            {
                args.Source.DragAndDropConnection.Over.InvokeOnDragLeave(
                    new DragObjectArguments
                    {
                        Source = this,
                        Target = args.Source.DragAndDropConnection.Over.DragAndDropLogic
                    });
            }

            // The stop arguments carry the Owner as target, so DefaultStopBehavior, when
            // subscribed, snaps the object back to the slot it came from.
            args.Source.DragAndDropConnection.InvokeOnDragStop();
        }

        public virtual void DefaultStopBehavior(DragObjectArguments args)
        {
            if (args.Target == null)
                return;

            // The target object or one of its ancestors needs a UIAnchor; with none, GetAnchor
            // returns null and reading .transform from it fails.
            args.Source.DragAndDropConnection.GameObject.transform.parent =
                GetAnchor(args.Target.DragAndDropConnection.GameObject).transform;
            // The target's localPosition is copied unchanged and taken as a position in the new
            // parent's space.
            args.Source.DragAndDropConnection.GameObject.transform.localPosition = 
                args.Target.DragAndDropConnection.GameObject.transform.localPosition;
        }

        public virtual void DefaultStartBehavior(DragObjectArguments args)
        {
        }

        public IDragable DragAndDropConnection
        {
            get { return ConnectorComponent; }
        }

        public void InvokeOnDragStop(DragObjectArguments args)
        {
            if (mOnDragStopDelegate != null) mOnDragStopDelegate(args);
        }

        public void InvokeOnDragStart(DragObjectArguments args)
        {
            if (mOnDragStartDelegate != null) mOnDragStartDelegate(args);
        }

        public void InvokeOnDragCancel(DragObjectArguments args)
        {
            if (mOnDragCancelDelegate != null) mOnDragCancelDelegate(args);
        }

        public event OnDragStopDelegate OnDragStop
        {
            add { mOnDragStopDelegate += value; }
            remove { mOnDragStopDelegate -= value; }
        }

        public event OnDragStartDelegate OnDragStart
        {
            add { mOnDragStartDelegate += value; }
            remove { mOnDragStartDelegate -= value; }
        }

        public event OnDragCancelDelegate OnDragCancel
        {
            add { mOnDragCancelDelegate += value; }
            remove { mOnDragCancelDelegate -= value; }
        }


        /// <summary>
        /// DropTargetLogic validators test this value to decide whether a drop is accepted.
        /// </summary>
        public IDragObjectLogic WrappedClass { get; set; }
    }
}
