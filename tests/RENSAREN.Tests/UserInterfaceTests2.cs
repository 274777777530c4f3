using System.Collections.Generic;
using Dalvevio.Core.Compatibility;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;
using RENSAREN.Client.Mission.State;
using RENSAREN.Client.UserInterface.ViewModels.Inventory;
using Xunit;

namespace RENSAREN.Tests
{
    public class UserInterfaceTests2
    {
        private const int AdditionalSpaceId = 262348;
        private const int ItemTemplateId = 4711;

        // The inventory shows a wear icon beside an item: none while it is intact, the damaged or
        // broken icon once the item's durability state has moved there.
        [Theory]
        [InlineData(GameLogicIDs.States.DurabilityIntact, "")]
        [InlineData(GameLogicIDs.States.DurabilityDamaged, "UI/Textures/Inventory/Icon_Durability_Damaged")]
        [InlineData(GameLogicIDs.States.DurabilityBroken, "UI/Textures/Inventory/Icon_Durability_Broken")]
        public void DurabilityIconFollowsTheItemsDurabilityState(int newState, string expectedIcon)
        {
            var durability = new DurabilityStateComponent { CurrentState = new StateDefinition { Id = GameLogicIDs.States.DurabilityIntact } };
            var item = new Entity(11);
            item.AddComponent(durability);
            var visualState = new ItemVisualStateComponent(item, null);
            item.AddComponent(visualState);

            IInventoryItemViewModel viewModel = new InventoryItemViewModel(item, StaticDataWith());
            var shown = new List<string>();
            viewModel.DurabilityIconPath.ValueChanged += path => shown.Add(path);

            durability.CurrentState = new StateDefinition { Id = GameLogicIDs.States.DurabilityDamaged };
            visualState.OnStateChange(new StateChanges(durability));
            durability.CurrentState = new StateDefinition { Id = newState };
            visualState.OnStateChange(new StateChanges(durability));

            Assert.Equal(expectedIcon, viewModel.DurabilityIconPath.Value);
            Assert.Equal(newState, viewModel.DurabilityState.Value);
            Assert.Contains("UI/Textures/Inventory/Icon_Durability_Damaged", shown);
        }

        // A pouch's extension slots are its template's additional space plus what item
        // modifications add; modifiers of any other kind (armor, afflictions) don't count, and a
        // removed modification takes its slots away again.
        [Fact]
        public void ExtensionSlotsAddOnlyItemModificationsToTheTemplateValue()
        {
            var template = new EntityTemplate { Id = ItemTemplateId };
            template.Add(new StatusValueContainer { new StatusValue(AdditionalSpaceId, 2) });
            var staticData = StaticDataWith(template);

            var item = new Entity(12);
            item.AddComponent(new TemplateReferenceComponent { Reference = ItemTemplateId });
            var visualState = new ItemVisualStateComponent(item, new StatusValueContainer { new StatusValue(AdditionalSpaceId, 2) });
            item.AddComponent(visualState);

            var viewModel = new InventoryItemAdditionalSlotsViewModel(item, new GameworldInstance { StaticData = staticData });
            Assert.Equal(2f, viewModel.TemplateExtensionSlots);
            Assert.Equal(2f, viewModel.ExtensionSlots.Value);

            var modification = new StatusValueModifier(AdditionalSpaceId, 3, tag: StatusValueModifierType.ItemModification);
            var armor = new StatusValueModifier(AdditionalSpaceId, 10, tag: StatusValueModifierType.Armor);
            visualState.AdditionalSpaceModifier.Add(modification);
            visualState.AdditionalSpaceModifier.Add(armor);
            visualState.AdditionalSpaceModifier.Add(new StatusValueModifier(AdditionalSpaceId, -1, tag: StatusValueModifierType.ItemModification));
            Assert.Equal(4f, viewModel.ExtensionSlots.Value);

            visualState.AdditionalSpaceModifier.Remove(modification);
            Assert.Equal(1f, viewModel.ExtensionSlots.Value);

            viewModel.Dispose();
            visualState.AdditionalSpaceModifier.Add(new StatusValueModifier(AdditionalSpaceId, 5, tag: StatusValueModifierType.ItemModification));
            Assert.Equal(1f, viewModel.ExtensionSlots.Value);
        }

        private static IStaticData StaticDataWith(params EntityTemplate[] templates)
        {
            var gameData = new Composite();
            foreach (var template in templates)
                gameData.Add(template);
            return new StaticData(new Dictionary<string, IComposite> { { StaticData.DATA_GAMEDATA, gameData } });
        }
    }
}
