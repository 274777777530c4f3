/*
 * Exposes the campaign's time of day as an observable int. The constructor registers one fixed
 * status ID as required, so the value follows the container, and an error is logged if the
 * container or the value is missing.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using Dalvevio.Unity.NGUI.DataBinding;

namespace RENSAREN.Client.Mission.State
{
    [SavegameRuntimeAddedComponent]
    public class CampaignVisualStateComponent : AVisualStateComponent
    {
        private const int TimeOfDayId = 1638404;

        [IgnoreInSavegame]
        private readonly ObservableVariable<int> mTimeOfDay = new ObservableVariable<int>(0);

        public CampaignVisualStateComponent(StatusValueContainer statusValueContainer) : base(statusValueContainer)
        {
            AddObservable(TimeOfDayId, mTimeOfDay);
        }

        public IObservableValue<int> TimeOfDay { get { return mTimeOfDay; } }
    }
}
