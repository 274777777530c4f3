using System.Collections.Generic;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.Client.UserInterface.Paging;
using RENSAREN.Client.UserInterface.ViewModels.MetaUI;
using RENSAREN.Client.UserInterface.ViewModels.SystemUI;
using Xunit;

namespace RENSAREN.Tests
{
    public class UserInterfaceTests
    {
        // The lobby's merc slots: every player keeps at least one merc, the slot just clicked
        // stays where the click put it, and the others move to make room.
        [Theory]
        [InlineData(new[] { 1, 1, 1 }, 0, new[] { 1, 1, 2 })]
        [InlineData(new[] { 2, 2 }, 1, new[] { 1, 2 })]
        [InlineData(new[] { 1, 2, 1 }, 2, new[] { 1, 2, 1 })]
        public void SlotAssignmentGivesEveryPlayerAMercAndKeepsTheClickedSlot(int[] assignments, int fixedSlot, int[] expected)
        {
            var slots = new SlotAssignmentHelper(new[] { 1, 2 }, assignments);

            slots.ResetAssignment(fixedSlot);

            Assert.True(slots.IsValid());
            Assert.Equal(expected, slots.ToArray());
        }

        [Fact]
        public void SlotAssignmentStaysInvalidWhenThereAreFewerMercsThanPlayers()
        {
            var slots = new SlotAssignmentHelper(new[] { 1, 2, 3 }, new[] { 1, 1 });

            slots.ResetAssignment();

            Assert.False(slots.IsValid());
            Assert.Equal(2, slots.ToArray().Length);
        }

        // The loadout shop pages through a list filtered to the items not owned yet; an item that
        // leaves the underlying list leaves the shown page too.
        [Fact]
        public void AnItemRemovedUnderAFilteredListLeavesThePage()
        {
            var owned = new Dictionary<string, ObservableBool>
            {
                { "ship", new ObservableBool(false) }, { "shell", new ObservableBool(false) }, { "skin", new ObservableBool(true) }
            };
            var items = new ObservableCollection<string>(new List<string> { "ship", "shell", "skin" });
            var page = new PagingViewModel<string>(6);
            page.ObservedCollection = new FilteredObservableCollection<string>(items, new ViabilityEvaluationFactory<string>(i => owned[i], o => !o));
            Assert.Equal(new[] { "ship", "shell" }, page.Content);

            items.Remove("ship");

            Assert.Equal(new[] { "shell" }, page.Content);
        }

        // A panel hidden by two screens opens again only when both have shown it; extra shows
        // bank nothing against the next hide.
        [Fact]
        public void ShowHideManagerOpensOnlyWhenEveryHideIsMatchedByAShow()
        {
            var manager = new ShowHideManager(true);
            var seen = new List<bool>();
            manager.IsCurrentlyOpen.ValueChanged += open => seen.Add(open);

            manager.OnHide();
            manager.OnHide();
            manager.OnShow();
            Assert.False(manager.IsCurrentlyOpen.Value);

            manager.OnShow();
            Assert.True(manager.IsCurrentlyOpen.Value);

            manager.OnShow();
            manager.OnHide();
            Assert.False(manager.IsCurrentlyOpen.Value);
            Assert.Contains(true, seen);
        }

        // A hover look left half way runs back from where it stood, without jumping to its end
        // first.
        [Fact]
        public void AnAnimationReversedHalfWayRunsBackFromWhereItStood()
        {
            var dispatcher = new RENSAREN.Core.Compability.Timing.UpdateDispatcher();
            var steps = new List<float>();
            var animator = new RelativeTimeAnimator(1f, steps.Add, dispatcher);

            animator.Start(AnimationDirection.Forward);
            dispatcher.Update(new RENSAREN.Core.Compability.Time.DeltaTime(0.25f, 0.25f));
            animator.Start(AnimationDirection.Backward);
            dispatcher.Update(new RENSAREN.Core.Compability.Time.DeltaTime(0.25f, 0.25f));

            Assert.Equal(new[] { 0.25f, 0f }, steps);
        }

        // The combat UI clears the input history when it goes; a screen that disposes its entry
        // afterwards leaves the history empty and usable.
        [Fact]
        public void AnEntryDisposedAfterTheHistoryWasClearedLeavesItUsable()
        {
            var history = new RENSAREN.Client.UserInterface.UserInputHistory();
            int runs = 0;
            var stale = history.CreateEntry(() => runs += 10, () => true, "LeagueScene.Close");
            history.Clear();

            stale.Dispose();
            history.CreateEntry(() => runs++, () => true, "SurrenderDialog");
            history.ExecuteTopEntry();

            Assert.Equal(1, runs);
        }
    }
}
