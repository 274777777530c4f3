/*
 * Wraps an NGUI UIScrollView for the logic layer, forwarding scroll bar assignment, position
 * resets and drag amounts. Bounds updates are deferred. A temporary GameObject hosts a coroutine
 * that waits for two frame ends, runs the action and destroys itself, and a flag lets only one
 * bounds update be pending at a time.
 */
using System;
using System.Collections;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using UnityEngine;

namespace Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements
{
    public class LogicDraggablePanel : ILogicDraggablePanel 
    {
        private readonly UIScrollView mDraggable;
        private readonly Action mConstrainToBounds;
        private bool mUpdatingBounds;

        public LogicDraggablePanel(UIScrollView draggable, Action constrainToBounds)
        {
            mDraggable = draggable;
            mConstrainToBounds = constrainToBounds;
        }

        public ILogicScrollbar HorizontalScrollbar
        {
            // Set-only; value must be non-null because its NGUIElement is read.
            set { mDraggable.horizontalScrollBar = value.NGUIElement;}
        }

        public void ExecuteDelayed(Action action)
        {
            // This class is not a MonoBehaviour, so a throwaway GameObject with an empty
            // MonoBehaviour hosts the coroutine. The coroutine destroys that object after the
            // action has run.
            var coroutineStarter = new GameObject("_xxx_");
            coroutineStarter.AddComponent<CoroutineHost>().StartCoroutine(WaitForUpdate(coroutineStarter, action));                
        }

        private class CoroutineHost : MonoBehaviour
        {
        }

        static IEnumerator WaitForUpdate(GameObject coroutineStarter, Action action)
        {
            // The two waits place the action at the end of the frame after the call.
            yield return new WaitForEndOfFrame();
            yield return new WaitForEndOfFrame();
            action();
            UnityEngine.Object.Destroy(coroutineStarter);
        }

        public void UpdateBounds(Action onBoundsUpdated)
        {
            // Calls made while an update is pending are dropped, together with their
            // onBoundsUpdated callbacks.
            if (mUpdatingBounds)
            {
                return;
            }

            mUpdatingBounds = true;

            ExecuteDelayed(() =>
            {
                // Passing true makes the scroll view recalculate its bounds before it updates the
                // scroll bars.
                mDraggable.UpdateScrollbars(true);
                onBoundsUpdated();
                mUpdatingBounds = false;
            });
        }

        public void UpdateBounds()
        {
            UpdateBounds(() => { });
        }

        public void UpdateScrollbarPosition()
        {
            mDraggable.UpdatePosition();
        }

        public void ResetPosition()
        {
            mDraggable.ResetPosition();
        }

        public ILogicScrollbar VerticalScrollbar
        {
            set { mDraggable.verticalScrollBar = value.NGUIElement;}
        }

        public UIScrollView NGUIElement
        {
            get { return mDraggable; }
        }

        public bool ShouldMoveVertically
        {
            get { return mDraggable.shouldMoveVertically; }
        }

        public void SetDragAmount(float x, float y, bool updateScrollbars)
        {
            mDraggable.SetDragAmount(x, y, updateScrollbars);
        }

        public bool ShouldMoveHorizontally
        {
            get { return mDraggable.shouldMoveHorizontally;}
        }
    }
}
