/*
 * Turns a collider-bearing object into something the pointer can drag across drop targets. A press
 * starts the drag. While dragging, Update moves the object to the pointer on a plane through its
 * position, raycasts under the pointer and sends PingDropable to each hit collider until one
 * assigns Over. Changing Over raises leave on the old target and enter on the new one, and a later
 * press or release drops on Over, or cancels when Over is null. Owner and the target's
 * CurrentContainedDragable set each other, so both sides of the holding link stay paired.
 */
using System;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.ExtensionComponents;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ExtensionComponents;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ExtensionComponents.DragAndDrop;
using UnityEngine;
using Component = UnityEngine.Component;

namespace Dalvevio.Unity.Implementations.Adaptions.LogicConnection.ExtensionComponents.DragAndDrop
{
    [RequireComponent(typeof(BoxCollider))]
    public abstract class ADragable : ABaseExtensionComponent<DragableLogic>, IDragable
    {
        /// <summary>
        /// Assigning through the Over property rather than this field is what raises leave and
        /// enter.
        /// </summary>
        protected IDropTarget OverTarget;

        private Transform mDragableTransform;
        private bool mIsDragging;

        /// <summary>
        /// UpdateTargetOver clears this before pinging and reads it afterwards to learn whether any
        /// hit collider claimed the dragable.
        /// </summary>
        private bool mPinged;


        private IDropTarget mOwner;
        /// <summary>
        /// The owner's CurrentContainedDragable setter writes back into Owner, and this flag turns
        /// that nested write into a no-op.
        /// </summary>
        private bool mChangingOwner;

        private void OnEnable()
        {
            // MoveTargetToMousePosition reads and writes this cached transform on every frame of a
            // drag.
            mDragableTransform = transform;
        }

        public IDragableLogic DragAndDropLogic
        {
            get { return ComponentLogic; }
        }

        /// <summary>
        /// A press while idle starts the drag; while dragging, a press becomes a MouseDown drop on
        /// Over and a release becomes a MouseUp drop.
        /// </summary>
        public void OnPress(bool pressed)
        {
            if (pressed)
            {
                if (mIsDragging)
                {
                    InvokeOnDragDropDelegate(new DropArguments
                    {
                        Actors = new DragObjectArguments
                        {
                            Source = ComponentLogic,
                            Target = Over != null ? Over.DragAndDropLogic : null
                        },
                        Type = DropType.MouseDown
                    });
                }
                else
                {
                    InvokeOnDragStart();
                }
            }
            else
            {
                if (mIsDragging)
                    InvokeOnDragDropDelegate(new DropArguments
                    {
                        Actors = new DragObjectArguments()
                        {
                            Source = ComponentLogic,
                            Target = Over != null ? Over.DragAndDropLogic : null
                        },
                        Type = DropType.MouseUp
                    });
            }
        }

        /// <summary>
        /// The plane faces the z axis through the object's current position, so the object follows
        /// the pointer without changing its z. Plane.Raycast fails when the ray is parallel to the
        /// plane or points away from it, and the position is then left unchanged.
        /// </summary>
        private void MoveTargetToMousePosition()
        {
            Camera camera = GetCamera(gameObject);
            Ray ray = camera.ScreenPointToRay(UICamera.lastTouchPosition);

            var hPlane = new Plane(Vector3.forward, mDragableTransform.position);

            float distance;

            if (!hPlane.Raycast(ray, out distance))
            {
                return;
            }
            mDragableTransform.position = ray.GetPoint(distance);
        }

        /// <summary>
        /// Walks up the parent chain to the first object that carries a camera component, and
        /// returns null when there is none. Callers use the result directly, so the object or one
        /// of its ancestors must carry a camera.
        /// </summary>
        private Camera GetCamera(GameObject go)
        {
            if (go.camera) return go.camera;
            if (go.transform.parent)
                return GetCamera(go.transform.parent.gameObject);
            return null;
        }

        public GameObject GameObject
        {
            get { return gameObject; }
        }

        public IDropTarget Over
        {
            get { return OverTarget; }
            set
            {
                // Leave is raised before the field changes, so InvokeOnDragLeaveDelegate still
                // sees the old target; enter is raised afterwards, against the new one.
                if (!ReferenceEquals(OverTarget, value))
                {
                    if (OverTarget != null)
                    {
                        InvokeOnDragLeaveDelegate(new DragObjectArguments
                        {
                            Source = ComponentLogic,
                            Target = OverTarget.DragAndDropLogic
                        });
                    }

                    OverTarget = value;

                    if (OverTarget != null)
                    {
                        InvokeOnDragEnterDelegate(new DragObjectArguments
                        {
                            Source = ComponentLogic,
                            Target = OverTarget.DragAndDropLogic
                        });
                    }
                }
                // Set even when the value is unchanged, because UpdateTargetOver counts any
                // assignment during pinging as a hit, and re-pinging the same target must keep it.
                mPinged = true;
            }
        }

        public IDropTarget Owner
        {
            get { return mOwner; }
            set
            {
                // Example: dragable.Owner = T clears the old owner's slot and sets
                // T.CurrentContainedDragable = this. T's setter then assigns Owner = T back, this
                // guard ignores that, and mOwner is stored afterwards.
                if (!mChangingOwner)
                {
                    mChangingOwner = true;
                    if (!ReferenceEquals(mOwner, value))
                    {
                        if (mOwner != null)
                        {
                            mOwner.CurrentContainedDragable = null;
                        }
                        if (value != null)
                        {
                            value.CurrentContainedDragable = this;
                        }
                    }
                    mOwner = value;
                    mChangingOwner = false;
                }
            }
        }

        public void Update()
        {
            // Nothing happens until InvokeOnDragStart sets mIsDragging.
            if (mIsDragging == false) return;
            MoveTargetToMousePosition();

            // Find the droptarget under the dragable ...
            UpdateTargetOver();
        }

        protected void UpdateTargetOver()
        {
            Camera mainCamera = GetCamera(gameObject);

            Ray screenPosition = mainCamera.ScreenPointToRay(UICamera.lastTouchPosition);
            // RaycastAll does not sort its results by distance, so which collider claims the
            // dragable first depends on the order Unity returns them in.
            RaycastHit[] hits = Physics.RaycastAll(screenPosition);
            mPinged = false;
                foreach (RaycastHit hit in hits)
                {
                    // A DropTarget answers by assigning Over to itself, which sets mPinged.
                    // Colliders without a PingDropable receiver are skipped without error.
                    hit.collider.SendMessage("PingDropable", this, SendMessageOptions.DontRequireReceiver);
                    if (mPinged) break;
                }
            // No hit claimed the dragable, so Over is cleared, which raises leave on the previous
            // target.
            if (!mPinged)
                Over = null;
        }

        public abstract void PingDropable(IDragable rhs);

        public void InvokeOnDragStart()
        {
            // Set before the first move and hit test so that later presses and releases are
            // treated as drops.
            mIsDragging = true;


            MoveTargetToMousePosition();
            UpdateTargetOver();

            // Start listeners get the current Owner as target, the slot that still holds the
            // object.
            ComponentLogic.InvokeOnDragStart(new DragObjectArguments
            {
                Source = ComponentLogic,
                Target = Owner != null ? Owner.DragAndDropLogic : null
            });
        }

        public void InvokeOnDragStop()
        {
            // Stop reports the Owner; after a drop that a DropTarget accepts, this is the new
            // target, because DropTarget sets CurrentContainedDragable before calling this.
            mIsDragging = false;
            ComponentLogic.InvokeOnDragStop(
                new DragObjectArguments
                {
                    Source = ComponentLogic,
                    Target = Owner != null ? Owner.DragAndDropLogic : null
                });
        }

        /// <summary>
        /// Does not clear mIsDragging. The drag ends only if a cancel handler calls
        /// InvokeOnDragStop, as DragableLogic.DefaultCancelBehavior does when an Owner exists.
        /// </summary>
        public void InvokeOnDragCancel()
        {
            ComponentLogic.InvokeOnDragCancel(
                new DragObjectArguments
                {
                    Source = ComponentLogic,
                    Target = Over != null ? Over.DragAndDropLogic : null
                });
        }


        private void InvokeOnDragEnterDelegate(DragObjectArguments args)
        {
            if (Over != null)
            {
                Over.InvokeOnDragEnter(args);
            }
        }

        private void InvokeOnDragLeaveDelegate(DragObjectArguments args)
        {
            if (Over != null)
            {
                Over.InvokeOnDragLeave(args);
            }
        }

        /// <summary>
        /// A drop with nothing under the pointer becomes a cancel.
        /// </summary>
        private void InvokeOnDragDropDelegate(DropArguments args)
        {
            if (Over != null)
            {
                Over.InvokeOnDragDrop(args);
            }
            else
            {
                InvokeOnDragCancel();
            }
        }

        public override string ComponentName
        {
            get { return "DragObject"; }
        }
    }
}
