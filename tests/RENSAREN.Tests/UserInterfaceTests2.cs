/*
 * Builds inventory entities, lobby slots, the combat mission view model and two panels directly
 * from their components or prefabs, then drives each through state changes, modifier changes,
 * turns or clicks and asserts what its observables or connectors show. Static game data comes from
 * StaticDataWith, which puts the given templates into one composite. Player builds
 * ClientPlayerInfo values that all share the same local player id. Panel art is built on prefabs
 * loaded from an asset bundle, and Part adds nested groups and named connectors to them.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.StaticGameData;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicConnectors;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Mission.Player;
using RENSAREN.Client.Mission.State;
using RENSAREN.Client.Mission.Timer;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Leagues;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.UserInterface.ViewModels.CombatUI;
using RENSAREN.Client.UserInterface.ViewModels.SystemUI;
using RENSAREN.Client.Visualization;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Client.Visualization.Picker;
using RENSAREN.Core.Compability.Interfaces.Trigger;
using RENSAREN.ServerClientCommons.Interfaces.DynamicWindowData;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Turnbased;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Leagues;
using RENSAREN.Client.UserInterface.ViewModels.Inventory;
using Xunit;

namespace RENSAREN.Tests
{
    public class UserInterfaceTests2
    {
        /// <summary>
        /// The id of the additional-space status value. The template and the modifiers only have to
        /// use the same id.
        /// </summary>
        private const int AdditionalSpaceId = 262348;
        /// <summary>
        /// Used both as a template's Id and as the id a TemplateReferenceComponent or a merc slot
        /// points to; the merc test uses this value plus 1 to name an id that has no template.
        /// </summary>
        private const int ItemTemplateId = 4711;

        // The inventory shows a wear icon beside an item: none while it is intact, the damaged or
        // broken icon once the item's durability state has moved there.
        [Theory]
        [InlineData(GameLogicIDs.States.DurabilityIntact, "")]
        [InlineData(GameLogicIDs.States.DurabilityBroken, "UI/Textures/Inventory/Icon_Durability_Broken")]
        public void DurabilityIconFollowsTheItemsDurabilityState(int newState, string expectedIcon)
        {
            // The item starts intact, so the view model starts out showing no icon.
            var durability = new DurabilityStateComponent { CurrentState = new StateDefinition { Id = GameLogicIDs.States.DurabilityIntact } };
            var item = new Entity(11);
            item.AddComponent(durability);
            var visualState = new ItemVisualStateComponent(item, null);
            item.AddComponent(visualState);

            // This test needs no templates, so the static data it passes is empty.
            IInventoryItemViewModel viewModel = new InventoryItemViewModel(item, StaticDataWith());
            var shown = new List<string>();
            viewModel.DurabilityIconPath.ValueChanged += path => shown.Add(path);

            // Every state change takes two steps: change the component, then report it to the
            // visual state through OnStateChange.
            durability.CurrentState = new StateDefinition { Id = GameLogicIDs.States.DurabilityDamaged };
            visualState.OnStateChange(new StateChanges(durability));
            // Passing through Damaged first means `shown` holds the damaged icon path in both
            // cases, even when the final state is Intact.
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
            // The visual state gets its own container holding the same value of 2 that the
            // template carries.
            var visualState = new ItemVisualStateComponent(item, new StatusValueContainer { new StatusValue(AdditionalSpaceId, 2) });
            item.AddComponent(visualState);

            var viewModel = new InventoryItemAdditionalSlotsViewModel(item, new GameworldInstance { StaticData = staticData });
            // TemplateExtensionSlots holds only the template's value, and ExtensionSlots starts
            // equal to it.
            Assert.Equal(2f, viewModel.TemplateExtensionSlots);
            Assert.Equal(2f, viewModel.ExtensionSlots.Value);

            var modification = new StatusValueModifier(AdditionalSpaceId, 3, tag: StatusValueModifierType.ItemModification);
            var armor = new StatusValueModifier(AdditionalSpaceId, 10, tag: StatusValueModifierType.Armor);
            visualState.AdditionalSpaceModifier.Add(modification);
            visualState.AdditionalSpaceModifier.Add(armor);
            // Traced: 2 from the template, plus 3 and minus 1 from the two item modifications,
            // gives 4; the armor modifier's 10 is ignored.
            visualState.AdditionalSpaceModifier.Add(new StatusValueModifier(AdditionalSpaceId, -1, tag: StatusValueModifierType.ItemModification));
            Assert.Equal(4f, viewModel.ExtensionSlots.Value);

            // Removing the +3 modification leaves 2 - 1 = 1.
            visualState.AdditionalSpaceModifier.Remove(modification);
            Assert.Equal(1f, viewModel.ExtensionSlots.Value);

            // After Dispose the view model no longer follows the modifier list, so adding 5 more
            // leaves it at 1.
            viewModel.Dispose();
            visualState.AdditionalSpaceModifier.Add(new StatusValueModifier(AdditionalSpaceId, 5, tag: StatusValueModifierType.ItemModification));
            Assert.Equal(1f, viewModel.ExtensionSlots.Value);
        }

        // The combat UI of an online match: ownership is the local player's id (the player info
        // that is no opponent); once the turn slots exist the turn order counts the turns and the
        // own ones, and every turn change is passed on. Disposed (by the UI and its chat, so twice)
        // it hears no more turns.
        [Fact]
        public void MissionViewModelCountsOwnTurnsByTheLocalPlayersIdAndStopsWhenDisposed()
        {
            const ulong own = 7, enemy = 9;
            // Both player infos are built with local player id 7, so only the first is an opponent
            // and 7 is the id treated as the player's own.
            var players = new ClientPlayerInfos(new[] { Player(enemy, own), Player(own, own) });
            var entities = new VisualEntityManager(new VisualEntityRegistry());
            var selection = new Selection(new SelectionStateManager(null, null, null));
            var scene = new Scene(selection, entities, null, null, new TurnTimeoutHandler(new TurnTimer(30), selection), own, players, null, null);
            var data = new CombatUserInterfaceData { PlayerInfos = players, TurnTimeInSeconds = 30, MatchType = MatchType.Ranked };

            var viewModel = new MissionViewModel(scene, data, null, null);
            Assert.True(viewModel.IsOwnPlayer(own));
            Assert.False(viewModel.IsOwnPlayer(enemy));
            // There is no turn order until turn slots exist.
            Assert.Null(viewModel.TurnOrder.Value);

            int turnChanges = 0;
            viewModel.OnTurnChanged += () => turnChanges++;
            // Three slots, in the order own, enemy, own.
            entities.InitializeTurnSlots(new SlotAssignmentInfo(new[] { own, enemy, own }));
            var turnOrder = viewModel.TurnOrder.Value;
            Assert.NotNull(turnOrder);
            Assert.Equal(3, turnOrder.Slots.Length);

            entities.StartNextTurn();
            // Two turns start the first two slots, own and then enemy, so the totals are 2 turns
            // and 1 own turn, and the current turn is not the player's.
            entities.StartNextTurn();
            Assert.Equal(2, turnChanges);
            Assert.Equal(2, turnOrder.TotalTurnCount.Value);
            Assert.Equal(1, turnOrder.OwnTurnCount.Value);
            Assert.False(turnOrder.IsOwn.Value);

            // Disposing twice must not throw.
            viewModel.Dispose();
            viewModel.Dispose();
            // The turn order taken earlier stops as well: neither turnChanges nor TotalTurnCount
            // moves past 2.
            entities.StartNextTurn();
            Assert.Equal(2, turnChanges);
            Assert.Equal(2, turnOrder.TotalTurnCount.Value);
        }

        // A lobby slot shows its merc's portrait and name; a merc id without a template leaves both
        // empty.
        [Fact]
        public void MercSlotForAMercWithoutTemplateShowsNoPortraitOrName()
        {
            var template = new EntityTemplate { Id = ItemTemplateId };
            template.Add(new CharacterDefinitionComponent { PortraitPath = "UI/Portraits/Merc" });
            template.Add(new NameComponent { Name = "Merc.Name" });
            // The slot starts on the template id, so the template's portrait shows at once.
            var slot = new MercAssignmentGroupViewModel(StaticDataWith(template), null, null, 0, ItemTemplateId);
            Assert.Equal("UI/Portraits/Merc", slot.MercPortrait.Value);

            slot.SetMercenaryId(ItemTemplateId + 1);

            // The id is kept even though no template matches it; only the portrait and the name
            // become null.
            Assert.Equal(ItemTemplateId + 1, slot.MercenaryId.Value);
            Assert.Null(slot.MercPortrait.Value);
            Assert.Null(slot.Name.Value);
        }

        // An unlock window whose data has no trigger callback (0) takes the button's click and
        // does nothing.
        [Fact]
        public void AnUnlockWindowWithoutTriggerCallbackDoesNothingOnClick()
        {
            // The window's art, as far as its code reads it: the panel and the parts that show the
            // data.
            var art = UnityEngine.AssetBundle.LoadFromMemory(new byte[] { 1 });
            var prefab = (UnityEngine.GameObject)art.LoadAsset("UnlockWindowPanel");
            prefab.AddComponent<UIPanel>();
            prefab.AddComponent<PanelLogicConnectionComponent>().Name = "UnlockWindowPanel";
            // The paths mirror the window's art: Icon and Text under ContentGroup, three sprites
            // under TitleGroup/BackgroundGroup and Title under TitleGroup, with Part reusing
            // groups that already exist.
            Part<UITexture, SimpleTextureLogicConnectionComponent>(prefab, "ContentGroup", "Icon");
            Part<UILabel, LabelLogicConnectionComponent>(prefab, "ContentGroup", "Text");
            Part<UISprite, SpriteLogicConnectionComponent>(prefab, "TitleGroup/BackgroundGroup", "TitleBackground");
            Part<UISprite, SpriteLogicConnectionComponent>(prefab, "TitleGroup/BackgroundGroup", "TitleLineBottom");
            Part<UISprite, SpriteLogicConnectionComponent>(prefab, "TitleGroup/BackgroundGroup", "TitleLineTop");
            Part<UILabel, LabelLogicConnectionComponent>(prefab, "TitleGroup", "Title");
            var window = new RENSAREN.Client.UserInterface.UnlockWindowPanel.UnlockWindowPanelLogic(art);
            window.InitializeWithAnchor(null, (s, e) => { });
            var trigger = OnlineMatchTests.Auto.New<ITriggerableElement>();
            window.SetData(trigger, new UnlockWindowData { Title = "Unlock.Title", Text = "Unlock.Text", TriggerCallback = 0 }, null);

            // What the button's connector does on a click.
            ((Dalvevio.Unity.Interfaces.LogicConnection.ILogicConnector)window.Button).InvokeOnMouseClick(UnityEngine.Vector2.zero);

            // No call on the trigger means a TriggerCallback of 0 led to nothing.
            Assert.Empty(((OnlineMatchTests.Auto)(object)trigger).Calls);
        }

        // Between seasons the season start panel counts down to the next season with the
        // season countdown text, as the league launcher does.
        [Fact]
        public void TheSeasonStartPanelCountsDownWithTheSeasonCountdownText()
        {
            var art = UnityEngine.AssetBundle.LoadFromMemory(new byte[] { 1 });
            var prefab = (UnityEngine.GameObject)art.LoadAsset("SeasonStartPanel");
            prefab.AddComponent<UIPanel>();
            prefab.AddComponent<PanelLogicConnectionComponent>().Name = "SeasonStartPanel";
            // The panel's only part is a Text label directly under the prefab root.
            var text = new UnityEngine.GameObject("Text", typeof(UILabel));
            text.transform.parent = prefab.transform;
            text.AddComponent<LabelLogicConnectionComponent>().Name = "Text";
            var panel = new RENSAREN.Client.UserInterface.SeasonStartPanel.SeasonStartPanelLogic(art);
            panel.InitializeWithAnchor(null, (s, e) => { });
            var league = OnlineMatchTests.Auto.New<ILeagueViewModel>();
            ((OnlineMatchTests.Auto)(object)league).Answers["get_IsValidSeason"] = args => new ObservableBool(false);
            ((OnlineMatchTests.Auto)(object)league).Answers["get_NextSeason"] = args => new LeagueSeason { Name = "Season.2", StartDate = System.DateTime.UtcNow.AddDays(3) };
            panel.SetData(league, new RENSAREN.Client.UserInterface.UiContext(new RENSAREN.Core.Compability.Timing.UpdateDispatcher(),
                new RENSAREN.Client.Interfaces.Configuration.UiConfiguration(), OnlineMatchTests.Auto.New<RENSAREN.Client.Interfaces.UserInterface.IErrorView>(), null));

            panel.Show();

            Assert.True(panel.Visible);
            // The label must contain the season countdown key.
            Assert.Contains("LeagueLauncherScreen_Header_SeasonInactiveDuration", panel.Text.Text);
        }

        // A part of a panel's art under the given groups, on its widget, with its connector.
        private static void Part<TWidget, TConnector>(UnityEngine.GameObject prefab, string groups, string name)
            where TWidget : UnityEngine.Component where TConnector : AnLogicConnectionComponent
        {
            // Walks down from the prefab root one group at a time; the final parent is where the
            // part is placed.
            var parent = prefab.transform;
            foreach (var group in groups.Split('/'))
            {
                // An existing child with the same name is reused, so calls that share a path, such
                // as the TitleGroup ones, add to the same group objects.
                var child = parent.Find(group) ?? new UnityEngine.GameObject(group).transform;
                // For a reused child this sets the parent it already has, which changes nothing.
                child.parent = parent;
                parent = child;
            }
            var part = new UnityEngine.GameObject(name, typeof(TWidget));
            part.transform.parent = parent;
            // The connector's Name matches the GameObject name, just as the hand-built panels
            // elsewhere in these tests name theirs.
            part.AddComponent<TConnector>().Name = name;
        }

        /// <summary>
        /// Passes the local player id into every info, so whether a player is an opponent follows
        /// only from whether id equals localPlayer; the id is also used cast to int and in the
        /// name.
        /// </summary>
        private static ClientPlayerInfo Player(ulong id, ulong localPlayer)
        {
            return new ClientPlayerInfo(System.Guid.NewGuid(), id, "player" + id, (int)id, localPlayer, null, null, null, true, 0, MatchType.Ranked, null, "");
        }

        /// <summary>
        /// Wraps the templates in one Composite filed under StaticData.DATA_GAMEDATA; with no
        /// arguments the game data is empty.
        /// </summary>
        private static IStaticData StaticDataWith(params EntityTemplate[] templates)
        {
            var gameData = new Composite();
            foreach (var template in templates)
                gameData.Add(template);
            return new StaticData(new Dictionary<string, IComposite> { { StaticData.DATA_GAMEDATA, gameData } });
        }
    }
}
