/*
 * Holds a selected loadout as observable slots: one ship slot, six character slots and three
 * aether shell slots. The constructor creates every list slot empty and then copies the initial
 * values into the slots in order, stopping when either the values or the slots run out. Extra
 * initial items are therefore dropped, and any slots without a value stay empty.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Loadout;
using RENSAREN.Client.UserInterface.Observables;

namespace RENSAREN.Client.UserInterface.ViewModels.MetaUI.Loadout
{
    public class SelectedLoadoutViewModel : ISelectedLoadoutViewModel
    {
        private const int ALLOWED_CHARACTERS = 6;
        private const int ALLOWED_SHELLS = 3;

        public SelectedLoadoutViewModel(IShipContentViewModel initialShip, IEnumerable<IContentViewModel> initialCharacters,
            IEnumerable<IContentViewModel> initialAetherShells)
        {
            // The ship slot is the only one created with its initial value already set.
            Ship = new LoadoutSlotViewModel(new ObservableContentViewModel(initialShip));
            Characters = CreateSlots(ALLOWED_CHARACTERS, () => new ObservableContentViewModel());
            FillUpSlots(initialCharacters, Characters);
            Shells = CreateSlots(ALLOWED_SHELLS, () => new ObservableContentViewModel());
            FillUpSlots(initialAetherShells, Shells);
        }

        /// <summary>
        /// Pairs values with slots in order; for example, four characters in six slots fill the
        /// first four slots and leave two empty, while five shells in three slots keep only the
        /// first three shells.
        /// </summary>
        private static void FillUpSlots<TViewModel>(IEnumerable<TViewModel> values, IEnumerable<ILoadoutSlotViewModel<TViewModel>> slots) where TViewModel : class, IContentViewModel
        {
            var valueEnumerator = values.GetEnumerator();
            var slotEnumerator = slots.GetEnumerator();
            while (valueEnumerator.MoveNext() && slotEnumerator.MoveNext())
            {
                slotEnumerator.Current.Entry.Value = valueEnumerator.Current;
            }
        }

        /// <summary>
        /// The creator is called once per slot, so each slot gets its own observable and writing to
        /// one slot leaves the others untouched.
        /// </summary>
        private static List<ILoadoutSlotViewModel<IContentViewModel>> CreateSlots(int slotCount, Func<IObservableVariable<IContentViewModel>> creator)
        {
            List<ILoadoutSlotViewModel<IContentViewModel>> slots = new List<ILoadoutSlotViewModel<IContentViewModel>>(slotCount);
            for (int i = 0; i < slotCount; i++)
                slots.Add(new LoadoutSlotViewModel(creator()));
            return slots;
        }

        public ILoadoutSlotViewModel<IContentViewModel> Ship { get; private set; }

        public List<ILoadoutSlotViewModel<IContentViewModel>> Characters { get; private set; }

        public List<ILoadoutSlotViewModel<IContentViewModel>> Shells { get; private set; }
    }
}
