/*
 * Exposes a weapon item's ammo and its modifier lists as observable values for data binding. The
 * constructor registers each observable with the base class under a status value id, using the
 * given container. Ammo gets a current value, a maximum and modifiers, while the aim bonus,
 * ArmorPiercing and the two numeric ids only get a modifier collection. The properties hand out
 * those same instances, so anything bound to a property sees changes made to the registered
 * object.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Core.Compatibility;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;

namespace RENSAREN.Client.Mission.State
{
    [SavegameRuntimeAddedComponent]
    public class WeaponVisualStateComponent : AVisualStateComponent, IWeaponVisualStateComponent
    {
        /// <summary>
        /// Every observable here is marked IgnoreInSavegame, so its content is not saved with the
        /// component; both ammo values start at 0.
        /// </summary>
        [IgnoreInSavegame]
        private readonly ObservableInt mCurrentAmmo = new ObservableInt(0);
        [IgnoreInSavegame]
        private readonly ObservableInt mMaxAmmo = new ObservableInt(0);
        /// <summary>
        /// Each modifier collection wraps its own new empty list, so the collections never share
        /// entries.
        /// </summary>
        [IgnoreInSavegame]
        private readonly IObservableCollection<StatusValueModifier> mAmmoModifiers =
            new ObservableCollection<StatusValueModifier>(new List<StatusValueModifier>());
        [IgnoreInSavegame]
        private readonly IObservableCollection<StatusValueModifier> mAimBonusModifiers =
            new ObservableCollection<StatusValueModifier>(new List<StatusValueModifier>());
        [IgnoreInSavegame]
        private readonly IObservableCollection<StatusValueModifier> mReliabilityModifiers =
            new ObservableCollection<StatusValueModifier>(new List<StatusValueModifier>());
        [IgnoreInSavegame]
        private readonly IObservableCollection<StatusValueModifier> mDamageModifiers =
            new ObservableCollection<StatusValueModifier>(new List<StatusValueModifier>());
        [IgnoreInSavegame]
        private readonly IObservableCollection<StatusValueModifier> mArmorPiercingModifiers =
            new ObservableCollection<StatusValueModifier>(new List<StatusValueModifier>());

        public WeaponVisualStateComponent(StatusValueContainer statusValueContainer) : base(statusValueContainer)
        {
            // Ammo is the only id registered with both a current and a maximum observable.
            AddObservable(GameLogicIDs.ItemStatusValues.Ammo, mCurrentAmmo, mMaxAmmo, mAmmoModifiers, true);

            // The null is cast to IObservableVariable<float> to fix which AddObservable signature
            // the call binds to. These ids carry no current or maximum observable, only a modifier
            // collection.
            AddObservable(GameLogicIDs.ItemStatusValues.AimBonusCTHModifier, null, (IObservableVariable<float>)null, mAimBonusModifiers, true);
            AddObservable(262255, null, (IObservableVariable<float>)null, mReliabilityModifiers, true);
            AddObservable(262248, null, (IObservableVariable<float>)null, mDamageModifiers, true);
            AddObservable(GameLogicIDs.ItemStatusValues.ArmorPiercing, null, (IObservableVariable<float>)null, mArmorPiercingModifiers, true);
        }

        /// <summary>
        /// The getters return the field instances typed as interfaces; callers cannot replace the
        /// instances behind them.
        /// </summary>
        public IObservableValue<int> CurrentAmmo
        {
            get { return mCurrentAmmo; }
        }

        public IObservableValue<int> MaxAmmo
        {
            get { return mMaxAmmo; }
        }

        public IObservableCollection<StatusValueModifier> AmmoModifiers
        {
            get { return mAmmoModifiers; }
        }

        public IObservableCollection<StatusValueModifier> AimBonusModifiers
        {
            get { return mAimBonusModifiers; }
        }

        public IObservableCollection<StatusValueModifier> ReliabilityModifiers
        {
            get { return mReliabilityModifiers; }
        }

        public IObservableCollection<StatusValueModifier> DamageModifiers
        {
            get { return mDamageModifiers; }
        }

        public IObservableCollection<StatusValueModifier> ArmorPiercingModifiers
        {
            get { return mArmorPiercingModifiers; }
        }
    }
}
