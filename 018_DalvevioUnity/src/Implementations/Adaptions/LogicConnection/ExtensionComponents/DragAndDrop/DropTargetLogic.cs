/*
 * Logic side of a drop target, keeping the enter, leave, drop, validity and swap handler lists
 * that DropTarget raises, along with default handlers and a validator list. ValidatorsContainer
 * enables the Validators += v syntax: its operators change the shared list and return the
 * container, so the property setter gets the same wrapper back. The validity and swap queries
 * return false when nobody is subscribed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.ExtensionComponents;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ExtensionComponents;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ExtensionComponents.DragAndDrop;

namespace Dalvevio.Unity.Implementations.Adaptions.LogicConnection.ExtensionComponents.DragAndDrop
{
    public class DropTargetLogic : ABaseExtensionComponentLogic<DropTarget>, IDropTargetLogic
    {
        public struct ValidatorsContainer
        {
            private readonly DropTargetLogic mLogic;

            internal ValidatorsContainer(DropTargetLogic logic)
            {
                mLogic = logic;
            }

            /// <summary>
            /// The struct is copied by value, but each copy refers to the same DropTargetLogic, so
            /// the list change is shared by all copies.
            /// </summary>
            public static ValidatorsContainer operator +(ValidatorsContainer container, IDropTypeValidator entry)
            {
                container.mLogic.mValidators.Add(entry);
                return container;
            }

            public static ValidatorsContainer operator -(ValidatorsContainer container, IDropTypeValidator entry)
            {
                container.mLogic.mValidators.Remove(entry);
                return container;
            }
        }

        private readonly List<IDropTypeValidator> mValidators;
        public DropTargetLogic()
        {
            mValidators = new List<IDropTypeValidator>();
            Validators = new ValidatorsContainer(this);
        }

        public ValidatorsContainer Validators { get; set; }

        protected bool ValidType(DragObjectArguments args)
        {
            // True when any validator accepts WrappedClass; an empty validator list gives false.
            return mValidators.Any(m => m.Validate(args.Source.WrappedClass));
        }

        public virtual bool DefaultValidator(DropArguments args)
        {
            var valid = ValidType(args.Actors);
            // A rejected type cancels the drag as a side effect of validation.
            if (!valid) 
                args.Actors.Source.DragAndDropConnection.InvokeOnDragCancel();
            // Also refuses a MouseDown drop on the target that already contains this dragable;
            // MouseUp and Triggered drops on the same slot pass this check.
            return valid && !(args.Type == DropType.MouseDown &&
                              ReferenceEquals(args.Actors.Source.DragAndDropConnection,
                                              args.Actors.Target.DragAndDropConnection.CurrentContainedDragable));
        }

        public virtual bool DefaultSwapBehavior(SwapArguments args)
        {
            // Never asks for a swap, so a displaced occupant is not moved to the newcomer's old
            // slot.
            return false;
        }

        public virtual void DefaultEnterBehavior(DragObjectArguments args)
        {
        }

        public virtual void DefaultLeaveBehavior(DragObjectArguments args)
        {
        }

        public virtual void DefaultDropBehavior(DropArguments args)
        {
            // Picks up the current occupant, which enters drag mode at the pointer; clearing its
            // Owner also empties this slot through the paired setters.
            if (args.Actors.Target.DragAndDropConnection.CurrentContainedDragable != null)
            {
                args.Actors.Target.DragAndDropConnection.CurrentContainedDragable.InvokeOnDragStart();
                args.Actors.Target.DragAndDropConnection.CurrentContainedDragable.Owner = null;
            }
        }


        public IDropTarget DragAndDropConnection
        {
            get { return ConnectorComponent; }
        }

        public bool InvokeOnIsValidDropOperation(DropArguments args)
        {
            // With several handlers subscribed, the multicast delegate returns only the last
            // handler's result.
            return mOnIsValidDropOperationDelegate != null && mOnIsValidDropOperationDelegate(args);
        }

        public bool InvokeOnShouldSwapOperation(SwapArguments args)
        {
            return mOnShouldSwapOperationDelegate != null && mOnShouldSwapOperationDelegate(args);
        }

        private OnDragEnterDelegate mOnDragEnterDelegate;
        private OnDragDropDelegate mOnDragDropDelegate;
        private OnDragLeaveDelegate mOnDragLeaveDelegate;
        private OnIsValidDropOperationDelegate mOnIsValidDropOperationDelegate;
        private OnShouldSwapOperationDelegate mOnShouldSwapOperationDelegate;

        public void InvokeOnDragEnter(DragObjectArguments args)
        {
            if (mOnDragEnterDelegate != null) mOnDragEnterDelegate(args);
        }

        public void InvokeOnDragLeave(DragObjectArguments args)
        {
            if (mOnDragLeaveDelegate != null) mOnDragLeaveDelegate(args);
        }

        public void InvokeOnDragDrop(DropArguments args)
        {
            if (mOnDragDropDelegate != null) mOnDragDropDelegate(args);
        }

        public event OnDragEnterDelegate OnDragEnter
        {
            add { mOnDragEnterDelegate += value; }
            remove { mOnDragEnterDelegate -= value; }
        }

        public event OnDragLeaveDelegate OnDragLeave
        {
            add { mOnDragLeaveDelegate += value; }
            remove { mOnDragLeaveDelegate -= value; }
        }

        public event OnDragDropDelegate OnDragDrop
        {
            add { mOnDragDropDelegate += value; }
            remove { mOnDragDropDelegate -= value; }
        }

        public event OnIsValidDropOperationDelegate OnIsValidDropOperation
        {
            add { mOnIsValidDropOperationDelegate += value; }
            remove { mOnIsValidDropOperationDelegate -= value; }
        }

        public event OnShouldSwapOperationDelegate OnShouldSwapOperation
        {
            add { mOnShouldSwapOperationDelegate += value; }
            remove { mOnShouldSwapOperationDelegate -= value; }
        }
    }
}
