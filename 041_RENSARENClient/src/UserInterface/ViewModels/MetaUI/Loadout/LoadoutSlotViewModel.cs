/*
 * Wraps one observable content entry as a loadout slot; Entry returns the same observable that was
 * passed in, so writes through the slot reach every other holder of it.
 */
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Loadout;

namespace RENSAREN.Client.UserInterface.ViewModels.MetaUI.Loadout
{
    public class LoadoutSlotViewModel : ILoadoutSlotViewModel<IContentViewModel>
    {
        private readonly IObservableVariable<IContentViewModel> mObservable;

        public LoadoutSlotViewModel(IObservableVariable<IContentViewModel> observable)
        {
            mObservable = observable;
        }

        public IObservableVariable<IContentViewModel> Entry
        {
            get { return mObservable; }
        }
    }
}
