/*
 * Counts down a disconnect timer shown with a fixed title and text. The constructor registers with
 * the update dispatcher, so ticks start at once. Each Update subtracts the fixed delta, clamps at
 * zero and unregisters itself there; Dispose also unregisters.
 */
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.ViewModels;
using RENSAREN.Core.Compability.Interfaces.Time;
using RENSAREN.Core.Compability.Interfaces.Timing;

namespace RENSAREN.Client.UserInterface.ViewModels.MetaUI
{
    public class PlayerDisconnectViewModel : IPlayerDisconnectViewModel, IUpdatableSystem
    {
        private readonly IUpdateDispatcher mUpdateDispatcher;

        private readonly ObservableFloat mTimeLeft;
        private readonly string mTitle;
        private readonly string mText;

        public string Title
        {
            get { return mTitle; }
        }

        public string Text
        {
            get { return mText; }
        }

        public IObservableValue<float> TimeLeft
        {
            get { return mTimeLeft; }
        }

        public PlayerDisconnectViewModel(IUpdateDispatcher updateDispatcher, float timeLeft, string title, string text)
        {
            mUpdateDispatcher = updateDispatcher;
            mUpdateDispatcher.Register(this);

            mTimeLeft = new ObservableFloat(timeLeft);
            mTitle = title;
            mText = text;
        }

        public void Dispose()
        {
            mUpdateDispatcher.Unregister(this);
        }

        public void Update(IDeltaTime delta)
        {
            var newTime = mTimeLeft.Value - delta.FixedDeltaTime;
            // Clamping keeps observers from seeing a negative time: 0.01 left with a 0.02 tick
            // gives 0, not -0.01.
            if (newTime <= 0f)
            {
                newTime = 0f;
                mUpdateDispatcher.Unregister(this);
            }
            // Written after unregistering, so the final zero is still published.
            mTimeLeft.Value = newTime;
        }
    }
}
