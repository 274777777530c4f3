/*
 * Runs an action while an interface element is hidden, then shows it again. The element is hidden
 * first. Its one-shot OnHidden handler runs the caller's action, refreshes the drag bounds if
 * there is a DraggablePanel, then calls Show and resets the drag position. Its one-shot OnShown
 * handler then reports that the cycle is done. TransitionTo wraps this cycle in an
 * isTransitioning(true)/isTransitioning(false) pair.
 */
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.UserInterface.Utilities
{
    public static class UserInterfaceBaseExtensions
    {
        public static void HideExecuteShow(this IUserInterfaceBase scrollPanel, Action onHidden)
        {
            scrollPanel.HideExecuteShow(onHidden, () => { });
        }

        static void HideExecuteShow(this IUserInterfaceBase scrollPanel, Action onHidden, Action onFinished)
        {
            // After a show, the drag amount is reset to 0,0 so the content starts back at its
            // origin.
            Action finishedAction = () =>
            {
                scrollPanel.Show();
                if (scrollPanel.Panel.DraggablePanel != null)
                    scrollPanel.Panel.DraggablePanel.SetDragAmount(0, 0, false);
            };

            Action oldStateShown = null;
            // The handler is declared before it is assigned so that it can unsubscribe itself,
            // which keeps it to a single run.
            oldStateShown = () =>
            {
                scrollPanel.OnShown -= oldStateShown;
                onFinished();
            };


            Action oldStateHidden = null;
            oldStateHidden = () =>
            {
                scrollPanel.OnHidden -= oldStateHidden;
                onHidden();
                // Without a DraggablePanel, there are no bounds to update, so finishedAction is
                // called at once.
                if (scrollPanel.Panel.DraggablePanel != null)
                    scrollPanel.Panel.DraggablePanel.UpdateBounds(finishedAction);
                else
                    finishedAction();
            };

            // Both handlers are attached before Hide is called, so a hidden event raised during
            // Hide is still caught.
            scrollPanel.OnShown += oldStateShown;
            scrollPanel.OnHidden += oldStateHidden;
            scrollPanel.Hide();
        }

        public static void HideAndExecute(this IUserInterfaceScene scene, System.Action action)
        {
            System.Action onHidden = null;
            // This handler removes itself from Hidden before running the action, so the action
            // runs only once per call.
            onHidden = () =>
            {
                scene.Hidden -= onHidden;
                action();
            };
            scene.Hidden += onHidden;
            scene.Hide();
        }

        public static void TransitionTo(this IUserInterfaceBase scrollPanel, Action onHidden, Action<bool> isTransitioning)
        {
            // The flag is set to true before the hide starts and is set back to false from the
            // OnShown callback.
            isTransitioning(true);
            scrollPanel.HideExecuteShow(onHidden, () => isTransitioning(false));
        }
    }
}
