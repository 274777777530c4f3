/*
 * An updatable task that shows the start-of-turn notification, keeps it up for DURATION of scaled
 * time, and then hides it and marks itself completed. The first Update only shows the view. Time
 * is added from the second call onward, so the delta of the first call is never counted.
 */
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Core.Compability.Interfaces.Time;
using RENSAREN.Core.Compability.Interfaces.Timing;
using System;

namespace RENSAREN.Client.Visualization
{
    public class ShowStartTurnNotificationTask : IUpdatableTask
    {
        private const float DURATION = 2.0f;
        private readonly IStartTurnNotificationView mView;
        private bool mViewIsVisible = false;
        private float mTimePassed = 0f;

        public ShowStartTurnNotificationTask(IStartTurnNotificationView view)
        {
            mView = view;
        }

        public void Update(IDeltaTime delta)
        {
            if (!mViewIsVisible)
            {
                mView.Show();
                mViewIsVisible = true;
            }
            else
            {
                // ScaledDeltaTime is used, so time scaling stretches or shortens how long the
                // notification stays visible.
                mTimePassed += delta.ScaledDeltaTime;
            }

            // Worked example with 0.5 s per frame: call 1 shows the view at 0, and calls 2 to 5
            // add 0.5 each. The total reaches 2.0 on call 5, which hides the view, sets Completed
            // and invokes Callback.
            if (mTimePassed >= DURATION)
            {
                mView.Hide();
                Completed = true;
                Callback?.Invoke();
            }
        }

        public bool Completed { get; private set; } = false;
        public Action Callback { get; set; }

        public override string ToString()
        {
            return $"{nameof(ShowStartTurnNotificationTask)}(view: {mView}, completed: {Completed})";
        }
    }
}
