using System.Linq;
using System.Reflection;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using RENSAREN.UnityCommons.Gameplay.Levelrepresentation;
using RENSAREN.UnityCommons.Input;
using RENSAREN.UnityCommons.Input.InputMaps;
using UnityEngine;
using Xunit;

namespace RENSAREN.Tests
{
    public class UnityCommonsTests
    {
        private static GameLogicParameters Layer(CellWalkableType walkability, CellCoverType cover = CellCoverType.NoCover)
        {
            return new GameLogicParameters(cover, walkability, CellLoSBlockingType.IsNotBlocking,
                CellCutCornerType.NotAllowed, CellConcealmentType.None, HeightConquerType.Default);
        }

        [Fact]
        public void SampledLayersMergeIntoOneLinkWithNotWalkableWinningAndCoverKeepingItsHighestTop()
        {
            var link = new LinkViewModel(Layer(CellWalkableType.Unassigned));
            link.Reset();

            // An unassigned layer leaves the link as it was; a walkable one makes it walkable.
            link.MergeWith(Layer(CellWalkableType.Unassigned), 1f, 0f);
            Assert.Equal(CellWalkableType.Unassigned, link.Walkability);
            link.MergeWith(Layer(CellWalkableType.Walkable), 1f, 0f);
            Assert.Equal(CellWalkableType.Walkable, link.Walkability);

            // One blocked layer blocks the link for good, whatever is sampled after it.
            link.MergeWith(Layer(CellWalkableType.NotWalkable), 1f, 0f);
            link.MergeWith(Layer(CellWalkableType.Walkable), 1f, 0f);
            Assert.Equal(CellWalkableType.NotWalkable, link.Walkability);

            // Cover is taken from the layers that give it, at the highest top-down height seen.
            link.MergeWith(Layer(CellWalkableType.Walkable, CellCoverType.Cover), 1.5f, 0f);
            link.MergeWith(Layer(CellWalkableType.Walkable, CellCoverType.Cover), 0.8f, 0f);
            link.MergeWith(Layer(CellWalkableType.Walkable), 2.5f, 0f);
            Assert.Equal(CellCoverType.Cover, link.Cover);
            Assert.Equal(1.5f, link.CoverHeight);
        }

        [Fact]
        public void EveryInputMapSwitchesOnlyCategoriesTheRewiredSetupDeclares()
        {
            var declared = typeof(RewiredConsts.Category).GetFields(BindingFlags.Public | BindingFlags.Static)
                .Select(f => (int)f.GetValue(null)).ToHashSet();
            var maps = new[] { typeof(InputMaps), typeof(BattleInputMaps), typeof(InventoryInputMaps), typeof(WorldMapInputMaps) }
                .SelectMany(t => t.GetFields(BindingFlags.Public | BindingFlags.Static))
                .Select(f => (InputMap)f.GetValue(null))
                .ToList();

            Assert.NotEmpty(maps);
            Assert.All(maps, m => Assert.NotEmpty(m.RewiredCategoryIds));
            Assert.All(maps.SelectMany(m => m.RewiredCategoryIds), id => Assert.Contains(id, declared));
            Assert.Contains(RewiredConsts.Category.InventoryTrade, InventoryInputMaps.InventoryTrade.RewiredCategoryIds);
            Assert.Contains(RewiredConsts.Category.BattleCinemaScope, BattleInputMaps.BattleCinemaScope.RewiredCategoryIds);
        }

        [Fact]
        public void ADisabledButtonSwitchesItsColliderOffUntilItIsEnabledAgain()
        {
            var go = new GameObject("Whale");
            var collider = go.AddComponent<BoxCollider>();
            var button = go.AddComponent<Dalvevio.Unity.NGUI.Interaction.UIButton>();

            button.isEnabled = false;
            Assert.False(collider.enabled);
            button.isEnabled = true;
            Assert.True(collider.enabled);
            Assert.True(button.isEnabled);
        }
    }
}
