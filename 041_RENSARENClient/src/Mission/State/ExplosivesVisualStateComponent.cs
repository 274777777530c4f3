/*
 * Gathers the modifiers of one status value for the UI. The constructor registers the ID as
 * optional with a throwaway float observable and no max target, so only the modifier collection
 * exposed as DamageModifiers stays bound. A missing value is tolerated without logging.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using Dalvevio.Unity.NGUI.DataBinding;

namespace RENSAREN.Client.Mission.State
{
    [SavegameRuntimeAddedComponent]
    public class ExplosivesVisualStateComponent : AVisualStateComponent, IExplosivesVisualStateComponent
    {
        private const int ExplosiveCurrentPhaseDurationId = 262248;

        [IgnoreInSavegame]
        private readonly IObservableCollection<StatusValueModifier> mDamageModifiers = new ObservableCollection<StatusValueModifier>(new List<StatusValueModifier>());

        public ExplosivesVisualStateComponent(StatusValueContainer statusValueContainer) : base(statusValueContainer)
        {
            AddObservable(ExplosiveCurrentPhaseDurationId, new ObservableFloat(), null, mDamageModifiers, true);
        }

        public IObservableCollection<StatusValueModifier> DamageModifiers { get { return mDamageModifiers; } }
    }
}
