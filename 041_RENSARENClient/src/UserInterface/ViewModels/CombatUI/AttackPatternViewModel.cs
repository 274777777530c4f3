/*
 * Wraps an attack pattern's line-of-sight flag and an attack-area icon path in observable values
 * that the UI can bind to. This class sets each value only once, in the constructor.
 */
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.ViewModels;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;

namespace RENSAREN.Client.UserInterface.ViewModels.CombatUI
{
    public class AttackPatternViewModel : IAttackPatternViewModel
    {
        public AttackPatternViewModel(IAttackPatternData attackPattern, string attackAreaIconPath)
        {
            // The flag is read from the pattern once, here. Nothing in this class refreshes it
            // from the pattern data later.
            mRequiresLineOfSight = new ObservableBool(attackPattern.LineOfSightRequired);
            mIcon = new ObservableString(attackAreaIconPath);
        }

        public IObservableValue<bool> RequiresLineOfSight
        {
            get { return mRequiresLineOfSight; }
        }

        public IObservableValue<string> Icon
        {
            get { return mIcon; }
        }

        private readonly IObservableValue<bool> mRequiresLineOfSight;
        private readonly IObservableValue<string> mIcon;
    }
}
