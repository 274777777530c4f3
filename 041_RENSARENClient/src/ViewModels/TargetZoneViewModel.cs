using Dalvevio.Unity.NGUI.DataBinding;

namespace RENSAREN.Client.ViewModels
{
    public interface ITargetZoneViewModel
    {
        /// <summary>
        /// Gets the chance to hit.
        /// </summary>
        /// <value>
        /// The chance to hit.
        /// </value>
        IObservableValue<float> ChanceToHit { get; }

        /// <summary>
        /// Gets the armor.
        /// </summary>
        /// <value>
        /// The armor.
        /// </value>
        IObservableValue<float> Armor { get; }

        void SetValues(float chanceToHit, float armor);
    }

    /// <summary>
    /// Armor and chance to hit both start at 0 until values are set.
    /// </summary>
    public class TargetZoneViewModel : ITargetZoneViewModel
    {
        private readonly ObservableFloat mArmor = new ObservableFloat(0f);
        private readonly ObservableFloat mChanceToHit = new ObservableFloat(0f);

        public IObservableValue<float> ChanceToHit
        {
            get { return mChanceToHit; }
        }

        public IObservableValue<float> Armor
        {
            get { return mArmor; }
        }

        /// <summary>
        /// Chance to hit is published before armor, so an observer of the chance may still read the
        /// old armor.
        /// </summary>
        public void SetValues(float chanceToHit, float armor)
        {
            mChanceToHit.Value = chanceToHit;
            mArmor.Value = armor;
        }
    }
}
