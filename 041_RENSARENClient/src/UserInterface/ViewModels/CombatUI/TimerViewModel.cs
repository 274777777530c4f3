/*
 * Mirrors the scene's turn timer as two observables, seconds left and the fraction of the turn
 * left, and shows a help text when a tick reports a timeout. The handler is attached in the
 * constructor, so Dispose must be called to detach it from the scene; EndTurn forwards to the
 * scene selection.
 */
using System;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.Mission.Timer;
using RENSAREN.Client.Interfaces.ViewModels;
using RENSAREN.Client.Interfaces.Visualization;

namespace RENSAREN.Client.UserInterface.ViewModels.CombatUI
{
    public class TimerViewModel : ITimerViewModel
    {
        private readonly IScene mScene;
        private readonly float mTurnTimeInSeconds;
        private readonly ObservableFloat mRelativeTimeLeft;
        private readonly IHelpTextViewModel mHelpText;
        private readonly ObservableFloat mAbsoluteTimeLeft;

        public IObservableValue<float> RelativeTimeLeft { get { return mRelativeTimeLeft; } }
        public float TurnTimeInSeconds { get { return mTurnTimeInSeconds; } }
        public IObservableValue<float> AbsoluteTimeLeft { get { return mAbsoluteTimeLeft; } }

        public TimerViewModel(IScene scene, float turnTimeInSeconds, IHelpTextViewModel helpText)
        {
            mHelpText = helpText;
            mScene = scene;
            mTurnTimeInSeconds = turnTimeInSeconds;
            mScene.OnTurnTimerTick += OnTurnTimerTick;
            // Before the first tick the timer shows a full turn: fraction 1 and the whole turn
            // length in seconds.
            mRelativeTimeLeft = new ObservableFloat(1f);
            mAbsoluteTimeLeft = new ObservableFloat(turnTimeInSeconds);
        }

        private void OnTurnTimerTick(object sender, TurnTimerEventArgs e)
        {
            // The floor stops a zero or negative turn length from dividing by zero; with a
            // 30-second turn and 12 seconds left the fraction is 0.4.
            float duration = Math.Max(0.001f, TurnTimeInSeconds);
            mRelativeTimeLeft.Value = e.CurrentTime / duration;
            mAbsoluteTimeLeft.Value = e.CurrentTime;
            if (e.TimedOut)
            {
                mHelpText.SetDisplay(HelpTextContext.TurnTimedOut);
            }
        }

        public void EndTurn()
        {
            mScene.Selection.EndTurn(false);
        }

        public void Dispose()
        {
            mScene.OnTurnTimerTick -= OnTurnTimerTick;
        }
    }
}
