/*
 * A collider-backed slot that holds at most one dragable. It claims a dragable under the pointer
 * by setting that dragable's Over, and forwards enter and leave to its logic. On a drop it
 * validates, runs the drop handlers, takes the dragable in, may send the displaced occupant back
 * to the newcomer's former slot, and then stops the drag. CurrentContainedDragable and the
 * dragable's Owner update each other under guard flags.
 */
using System;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.ExtensionComponents;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ExtensionComponents;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ExtensionComponents.DragAndDrop;
using UnityEngine;

namespace Dalvevio.Unity.Implementations.Adaptions.LogicConnection.ExtensionComponents.DragAndDrop
{
    [RequireComponent(typeof(BoxCollider))]
    public class DropTarget :  ABaseExtensionComponent<DropTargetLogic>, IDropTarget
    {
        private IDragable mCurrentContainedDragable;

        public void PingDropable(IDragable rhs)
        {
            rhs.Over = this;
        }


        private bool InvokeOnIsValidDropOperation(DropArguments args)
        {
            return ComponentLogic.InvokeOnIsValidDropOperation(args);
        }

        public void InvokeOnDragEnter(DragObjectArguments args)
        {
            ComponentLogic.InvokeOnDragEnter(args);
        }

        public void InvokeOnDragLeave(DragObjectArguments args)
        {
            ComponentLogic.InvokeOnDragLeave(args);
        }

        public void InvokeOnDragDrop(DropArguments args)
        {
            // With no validator subscribed, InvokeOnIsValidDropOperation returns false and the
            // drop is ignored.
            if (!InvokeOnIsValidDropOperation(args)) return;

            ComponentLogic.InvokeOnDragDrop(args);

            // Captured after the drop handlers run, so any change they made is seen; with
            // DefaultDropBehavior the previous occupant is already detached and oldContainer is
            // null.
            IDropTarget oldOwner = args.Actors.Source.DragAndDropConnection.Owner;
            IDragable oldContainer = CurrentContainedDragable;

            // Through the paired setters, this also sets the source's Owner to this target and
            // clears its former owner's slot.
            CurrentContainedDragable = args.Actors.Source.DragAndDropConnection;

            var oldSwapArgs = new DragObjectArguments
            {
                Source = oldContainer != null ? oldContainer.DragAndDropLogic : null,
                Target = oldOwner != null ? oldOwner.DragAndDropLogic : null
            };

            // Example: A sits in slot S and B is dropped on S from slot R. Then oldContainer is A
            // and oldOwner is R, and if a swap handler returns true, A is dropped on R as a
            // Triggered drop that passes through R's validation.
            if (oldContainer != null && !ReferenceEquals(oldContainer, CurrentContainedDragable))
            {
                var swap = DragAndDropLogic.InvokeOnShouldSwapOperation(new SwapArguments
                {
                    OldOwner = oldSwapArgs,
                    NewOwner = args.Actors
                });

                if (swap && oldOwner != null)
                {
                    oldOwner.InvokeOnDragDrop(new DropArguments
                    {
                        Actors = oldSwapArgs,
                        Type = DropType.Triggered
                    });
                }
            }
            // Ends the drag of the dropped object; its stop arguments now name this target as
            // Owner.
            args.Actors.Source.DragAndDropConnection.InvokeOnDragStop();
        }


        public override string ComponentName
        {
            get { return "DropTargetObject"; }
        }

        public override void Dispose()
        {
            UnityEngine.Object.Destroy(gameObject);
        }

        public GameObject GameObject
        {
            get { return gameObject; }
        }

        public IDropTargetLogic DragAndDropLogic
        {
            get { return ComponentLogic; }
        }

        /// <summary>
        /// Guards against recursion with ADragable.Owner, which writes back into
        /// CurrentContainedDragable.
        /// </summary>
        private bool mChangingDragable;

        public IDragable CurrentContainedDragable
        {
            get { return mCurrentContainedDragable; }
            set
            {
                if (!mChangingDragable)
                {
                    mChangingDragable = true;
                    if (!ReferenceEquals(value, mCurrentContainedDragable))
                    {
                        if (mCurrentContainedDragable != null)
                        {
                            mCurrentContainedDragable.Owner = null;
                        }
                        if (value != null)
                        {
                            value.Owner = this;
                        }
                    }
                    mCurrentContainedDragable = value;
                    mChangingDragable = false;
                }
            }
        }
    }
}
