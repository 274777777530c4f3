/*
 * Runs the mission end screens as a forward-only sequence: states are shown in the order they were
 * added, Next hides the current one and shows the following one, and once the index passes the
 * last state the finished callback runs instead, if one was given. With four states, Next from
 * index 3 hides the fourth state, moves to 4 and calls the callback; each further Next calls it
 * again. Dispose disposes every state and every non-null registered disposable.
 */
namespace RENSAREN.Client.UserInterface.MissionEndScreen
{
    using System;
    using System.Collections.Generic;
    using RENSAREN.Client.Interfaces.UserInterface.MissionEndScreen;

    public class MissionEndScreenStateManager : IMissionEndScreenStateManager
    {
        private int mIndex;
        private readonly Action mOnFinishedCallback;
        private readonly List<IMissionEndScreenState> mStates = new List<IMissionEndScreenState>();
        private readonly List<IDisposable> mDisposables = new List<IDisposable>();

        public MissionEndScreenStateManager(Action onFinishedCallback)
        {
            mOnFinishedCallback = onFinishedCallback;
        }

        public void Add(IMissionEndScreenState missionEndScreenState)
        {
            mStates.Add(missionEndScreenState);
        }

        public void Add(IDisposable disposable)
        {
            mDisposables.Add(disposable);
        }

        public void Show()
        {
            if (mStates.Count > mIndex)
                mStates[mIndex].Show();
            else if (mOnFinishedCallback != null)
                mOnFinishedCallback();
        }

        public void Next()
        {
            if (mStates.Count > mIndex)
                mStates[mIndex].Hide();

            mIndex++;
            Show();
        }

        public void Dispose()
        {
            foreach (var missionEndScreenState in mStates)
                missionEndScreenState.Dispose();

            foreach (var disposable in mDisposables)
                if (disposable != null)
                    disposable.Dispose();
            // Only the disposables list is cleared; the states stay in their list.
            mDisposables.Clear();
        }
    }
}
