/*
 * Holds the bindable state for choosing a target hit zone on an entity: whether zone selection is
 * shown, a list of zone-to-view-model pairs, the entity's default zone and the currently chosen
 * zone. The default zone is fixed at construction. Whenever selection is off, the current zone is
 * forced back to the default, so a zone chosen while selection is off is replaced at once.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Functional;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.Unity.NGUI.DataBinding;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Ninject.Infrastructure.Language;

namespace RENSAREN.Client.ViewModels
{
    public interface ITargetZonesViewModel
    {

        /// <summary>
        /// Gets the show target zones.
        /// </summary>
        /// <value>
        /// The show target zones.
        /// </value>
        IObservableValue<bool> ShowTargetZones { get; }

        /// <summary>
        /// Gets the target zone chances.
        /// </summary>
        /// <value>
        /// The target zone chances.
        /// </value>
        IObservableCollection<KeyValuePair<TargetHitAreaComponent, ITargetZoneViewModel>> TargetHitAreaChances { get; }

        /// <summary>
        /// Gets the default target zone.
        /// </summary>
        /// <value>
        /// The default target zone.
        /// </value>
        IObservableValue<TargetHitAreaComponent> DefaultTargetZone { get; }

        /// <summary>
        /// Gets the current target zone.
        /// </summary>
        /// <value>
        /// The current target zone.
        /// </value>
        IObservableValue<TargetHitAreaComponent> CurrentTargetZone { get; }

        bool AreTargetZonesEnabled();

        void SetTargetZonesEnabled(bool isEnabled);

        void SetTargetAreaHitChances(Dictionary<TargetHitAreaComponent, ITargetZoneViewModel> targetHitAreaHitChance);

        /// <summary>
        /// Looks up a zone's view model by reference identity of the zone.
        /// </summary>
        bool TryGetTargetZones(TargetHitAreaComponent targetZone, out ITargetZoneViewModel viewModel);

        void AddTargetZone(TargetHitAreaComponent targetZone, ITargetZoneViewModel viewModel);

        void SetDefaultTargetZone();

        void SetCurrentTargetZone(TargetHitAreaComponent zone);

    }

    public class TargetZonesViewModel : ITargetZonesViewModel
    {
        private readonly ObservableBool mShowTargetZones = new ObservableBool(false);

        /// <summary>
        /// Kept as a list of pairs rather than a dictionary, so order is preserved and keys aren't
        /// forced to be unique.
        /// </summary>
        private readonly ObservableCollection<KeyValuePair<TargetHitAreaComponent, ITargetZoneViewModel>>
            mTargetHitAreaChances =
                new ObservableCollection<KeyValuePair<TargetHitAreaComponent, ITargetZoneViewModel>>(
                    new List<KeyValuePair<TargetHitAreaComponent, ITargetZoneViewModel>>());

        /// <summary>
        /// Stays null until a zone is set or selection is switched off.
        /// </summary>
        private readonly ObservableVariable<TargetHitAreaComponent> mCurrentTargetZone =
            new ObservableVariable<TargetHitAreaComponent>(null);

        public TargetZonesViewModel(Entity entity)
        {
            // Takes the first hit area flagged as default; with none, DefaultTargetZone holds
            // null.
            var defaultHitArea =
                entity.GetComponents<TargetHitAreaComponent>().FirstOrDefault(p => p.IsDefaultHitArea);
            DefaultTargetZone = new ObservableVariable<TargetHitAreaComponent>(defaultHitArea);
        }

        public IObservableValue<bool> ShowTargetZones
        {
            get { return mShowTargetZones; }
        }

        public IObservableCollection<KeyValuePair<TargetHitAreaComponent, ITargetZoneViewModel>> TargetHitAreaChances
        {
            get { return mTargetHitAreaChances; }
        }

        public IObservableValue<TargetHitAreaComponent> DefaultTargetZone
        {
            get;
            private set;
        }

        public IObservableValue<TargetHitAreaComponent> CurrentTargetZone
        {
            get { return mCurrentTargetZone; }
        }

        public bool AreTargetZonesEnabled()
        {
            return mShowTargetZones.Value;
        }

        public void SetTargetZonesEnabled(bool isEnabled)
        {
            // The flag is written first so UpdateCurrentTargetZone sees the new state.
            mShowTargetZones.Value = isEnabled;
            UpdateCurrentTargetZone();
        }

        /// <summary>
        /// While zones are shown the current zone is kept; otherwise it becomes the default. For
        /// example, SetCurrentTargetZone(head) with zones hidden leaves the default zone current,
        /// not head.
        /// </summary>
        private void UpdateCurrentTargetZone()
        {
            mCurrentTargetZone.Value = mShowTargetZones.Value
                ? mCurrentTargetZone.Value
                : DefaultTargetZone.Value;
        }

        public void SetTargetAreaHitChances(Dictionary<TargetHitAreaComponent, ITargetZoneViewModel> targetHitAreaHitChance)
        {
            // Replaces the whole list: clears it, then adds every dictionary pair in enumeration
            // order.
            mTargetHitAreaChances.Clear();
            mTargetHitAreaChances.AddMany((targetHitAreaHitChance.ToEnumerable()));
        }

        public bool TryGetTargetZones(TargetHitAreaComponent targetZone, out ITargetZoneViewModel viewModel)
        {
            // With no matching key, FirstOrDefault yields a default pair whose Value is null, so
            // false is returned; a stored null view model also reads as not found, and with
            // duplicate keys the first entry wins.
            viewModel = mTargetHitAreaChances.FirstOrDefault(c => ReferenceEquals(c.Key, targetZone)).Value;
            return viewModel != null;
        }

        public void AddTargetZone(TargetHitAreaComponent targetZone, ITargetZoneViewModel viewModel)
        {
            // No duplicate check; a later entry for the same zone is never returned by
            // TryGetTargetZones.
            mTargetHitAreaChances.Add(new KeyValuePair<TargetHitAreaComponent, ITargetZoneViewModel>(targetZone, viewModel));
        }

        public void SetDefaultTargetZone()
        {
            // Applies whether or not zones are shown.
            mCurrentTargetZone.Value = DefaultTargetZone.Value;
        }

        public void SetCurrentTargetZone(TargetHitAreaComponent zone)
        {
            // The zone is written before UpdateCurrentTargetZone, which replaces it with the
            // default when zones are hidden.
            mCurrentTargetZone.Value = zone;
            UpdateCurrentTargetZone();
        }
    }
}
