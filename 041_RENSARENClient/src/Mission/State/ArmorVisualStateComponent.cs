/*
 * Exposes an armor item's protection, durability and durability-loss values as observables and
 * modifier collections for the client's data-bound views. The constructor hands each private
 * observable to the base class's AddObservable together with a status value id and the status
 * value container passed to the base. Nothing in this class writes these fields itself; callers
 * only read them through the interface properties.
 */
namespace RENSAREN.Client.Mission.State
{
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
    using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
    using Dalvevio.Unity.NGUI.DataBinding;
    using RENSAREN.Core.Compatibility.Components;

    [SavegameRuntimeAddedComponent]
    public class ArmorVisualStateComponent : AVisualStateComponent, IArmorVisualStateComponent
    {
        [IgnoreInSavegame]
        private readonly ObservableInt mCurrentDurability = new ObservableInt();
        [IgnoreInSavegame]
        private readonly ObservableInt mCurrentReliability = new ObservableInt();
        [IgnoreInSavegame]
        private readonly ObservableInt mMaxDurability = new ObservableInt();
        [IgnoreInSavegame]
        private readonly ObservableInt mProtection = new ObservableInt();
        /// <summary>
        /// Starts as an empty list and is handed to AddObservable only for the protection entry.
        /// ProtectionModifiers returns this same instance, so views bound to it and the base class
        /// share one collection.
        /// </summary>
        [IgnoreInSavegame]
        private readonly IObservableCollection<Dalvevio.RENSAREN.ServerClientCommons.GameLogic.StatusValueModifier>
            mProtectionModifiers =
                new ObservableCollection<Dalvevio.RENSAREN.ServerClientCommons.GameLogic.StatusValueModifier>(
                    new System.Collections.Generic
                        .List<Dalvevio.RENSAREN.ServerClientCommons.GameLogic.StatusValueModifier>());
        [IgnoreInSavegame]
        private readonly IObservableCollection<Dalvevio.RENSAREN.ServerClientCommons.GameLogic.StatusValueModifier>
            mReliabilityModifiers =
                new ObservableCollection<Dalvevio.RENSAREN.ServerClientCommons.GameLogic.StatusValueModifier>(
                    new System.Collections.Generic
                        .List<Dalvevio.RENSAREN.ServerClientCommons.GameLogic.StatusValueModifier>());

        public ArmorVisualStateComponent(Dalvevio.RENSAREN.ServerClientCommons.GameLogic.StatusValueContainer statusValueContainer) :
            base(statusValueContainer)
        {
            AddObservable(GameLogicIDs.ItemStatusValues.ArmorProtection, mProtection, null,
                mProtectionModifiers);
            // Durability is the only entry here given a maximum observable. Protection and the
            // durability-loss entry pass null for the maximum and a modifier collection instead.
            AddObservable(GameLogicIDs.ItemStatusValues.Durability, mCurrentDurability, mMaxDurability);
            // The value registered under DurabilityLossPerUse is the one that CurrentReliability
            // exposes.
            AddObservable(GameLogicIDs.ItemStatusValues.DurabilityLossPerUse, mCurrentReliability, null,
                mReliabilityModifiers);
        }

        public IObservableValue<int> MaxDurability => mMaxDurability;

        public IObservableValue<int> CurrentDurability => mCurrentDurability;

        public IObservableValue<int> CurrentReliability => mCurrentReliability;

        public IObservableValue<int> Protection => mProtection;

        public IObservableCollection<Dalvevio.RENSAREN.ServerClientCommons.GameLogic.StatusValueModifier> ReliabilityModifiers => mReliabilityModifiers;

        public IObservableCollection<Dalvevio.RENSAREN.ServerClientCommons.GameLogic.StatusValueModifier> ProtectionModifiers =>
            mProtectionModifiers;
    }
}
