using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;

namespace RENSAREN.Client.Metagameplay
{
    /// <summary>
    /// One inventory or loadout shell entry; UpdateAmount sets the observable amount, so bound
    /// views follow every change.
    /// </summary>
    public class ObservableInventoryItem : IObservableInventoryItem
    {
        private readonly ObservableInt mAmount;

        public ulong Id { get; private set; }

        public IObservableValue<int> Amount
        {
            get { return mAmount; }
        }

        public ObservableInventoryItem(ulong id, int amount)
        {
            Id = id;
            mAmount = new ObservableInt(amount);
        }

        public void UpdateAmount(int amount)
        {
            mAmount.Value = amount;
        }
    }
}
