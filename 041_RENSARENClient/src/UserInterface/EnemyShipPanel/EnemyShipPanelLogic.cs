/*
 * Drives the enemy ship panel in the combat UI by resolving the panel's sprites and label from the
 * loaded asset and binding them to observable ship data. The constructor builds every logic
 * element. SetData later binds visibility and, through a hierarchical binding, per-ship health
 * text, fill bars, friend-or-foe colors and highlight animations. Per-ship bindings and animations
 * come from that binding's callback. The panel-level animations and bindings are disposed together
 * with the base panel.
 */
namespace RENSAREN.Client.UserInterface.EnemyShipPanel {
    using UnityEngine;
    using RENSAREN.Client.UserInterface.Utilities;
    using RENSAREN.Client.Interfaces.UserInterface.EnemyShipPanel;
    using RENSAREN.Client.Interfaces.Configuration;
    using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
    using Dalvevio.Unity.NGUI.DataBinding;
    using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
    using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
    using ServerClientCommons;
    using Animations;
    using Dalvevio.Unity.LocalizationManagment;
    using RENSAREN.Core.Compability.Interfaces.Timing;
    using Interfaces.ViewModels;

    public class EnemyShipPanelLogic : AParsedUserInterfaceBase, IEnemyShipPanel {
        public ILogicPanel EnemyShipPanel { get; private set; }
        public ILogicSprite AetherHighlightColor { get; private set; }
        public ILogicSprite EnemyShipAetherBackground { get; private set; }
        public ILogicSprite EnemyShipAetherOverlay { get; private set; }
        public ILogicSprite HealthHighlightColor { get; private set; }
        public ILogicLabel EnemyShipCurrentHealth { get; private set; }
        public ILogicSprite EnemyShipHealthBackground { get; private set; }
        public ILogicSprite EnemyShipHealthOverlay { get; private set; }

        private IUiConfiguration mUiConfig;
        private AnimationRepository mAnimations;
        private AnimationRepository mShipAnimations;

        /// <summary>
        /// Holds the panel-level bindings. Dispose releases them before the base class.
        /// </summary>
        private readonly BindingRepository mBindings = new BindingRepository();

        public EnemyShipPanelLogic(AssetBundle source)
            : base("UserInterface/CombatUI/Panels/EnemyShipPanel", source) {
            CreateLogicInstances();
        }

        private void CreateLogicInstances() {
            LogicElementList = new System.Collections.Generic.List<ILogicElement>();
            // The panel has no parent and becomes the base class's Panel. Each element below is
            // registered twice, once in LogicElementList and once as a child of the panel, with
            // its path running through the Aether or Health group.
            EnemyShipPanel = new LogicPanel(null, "/EnemyShipPanel/EnemyShipPanel");
            this.Panel = EnemyShipPanel;

            AetherHighlightColor = new LogicSprite(EnemyShipPanel, "/EnemyShipPanel/AetherGroup/AetherHighlightColor");
            LogicElementList.Add(AetherHighlightColor);
            EnemyShipPanel.Children.Add(AetherHighlightColor);

            EnemyShipAetherBackground = new LogicSprite(EnemyShipPanel, "/EnemyShipPanel/AetherGroup/EnemyShipAetherBackground");
            LogicElementList.Add(EnemyShipAetherBackground);
            EnemyShipPanel.Children.Add(EnemyShipAetherBackground);

            EnemyShipAetherOverlay = new LogicSprite(EnemyShipPanel, "/EnemyShipPanel/AetherGroup/EnemyShipAetherOverlay");
            LogicElementList.Add(EnemyShipAetherOverlay);
            EnemyShipPanel.Children.Add(EnemyShipAetherOverlay);

            HealthHighlightColor = new LogicSprite(EnemyShipPanel, "/EnemyShipPanel/HealthGroup/HealthHighlightColor");
            LogicElementList.Add(HealthHighlightColor);
            EnemyShipPanel.Children.Add(HealthHighlightColor);

            EnemyShipCurrentHealth = new LogicLabel(EnemyShipPanel, "/EnemyShipPanel/HealthGroup/EnemyShipCurrentHealth");
            LogicElementList.Add(EnemyShipCurrentHealth);
            EnemyShipPanel.Children.Add(EnemyShipCurrentHealth);

            EnemyShipHealthBackground = new LogicSprite(EnemyShipPanel, "/EnemyShipPanel/HealthGroup/EnemyShipHealthBackground");
            LogicElementList.Add(EnemyShipHealthBackground);
            EnemyShipPanel.Children.Add(EnemyShipHealthBackground);

            EnemyShipHealthOverlay = new LogicSprite(EnemyShipPanel, "/EnemyShipPanel/HealthGroup/EnemyShipHealthOverlay");
            LogicElementList.Add(EnemyShipHealthOverlay);
            EnemyShipPanel.Children.Add(EnemyShipHealthOverlay);
        }

        protected override void InitializeLogicClass() {
        }

        public override void Dispose() {
            mAnimations.Dispose();
            mBindings.Dispose();
            base.Dispose();
        }

        public void SetData(
                IObservableValue<bool> isVisible,
                IObservableValue<IShipViewModel> shipProperty,
                IUiConfiguration uiConfig,
                IUpdateDispatcher updateDispatcher) {
            mUiConfig = uiConfig;
            mAnimations = new AnimationRepository(updateDispatcher);

            // The lambda receives the ship view model together with its own binding and animation
            // repositories. The animation repository is kept in mShipAnimations so that
            // BindAnimations can attach to it.
            mBindings.BindHierarchicalNotNull(shipProperty, (viewModel, bindings, animations) => { mShipAnimations = animations; OnEnemyShipSpawned(viewModel, bindings); }, updateDispatcher);

            mBindings.Bind(isVisible, this.Visible());
            // Initialize is called only after every binding has been registered.
            mBindings.Initialize();
        }

        private void OnEnemyShipSpawned(IShipViewModel viewModel, BindingRepository bindings) {
            // Health text is the localized EnemyShipPanel_Health string filled with the current
            // health value.
            bindings.Bind(viewModel.CurrentHealth, EnemyShipCurrentHealth.Text(), (v) => LocalizationManager.Instance.TranslateText("EnemyShipPanel_Health", v));

            bindings.BindFriendFoeColors(viewModel.IsOwn, EnemyShipHealthOverlay, mUiConfig);

            // Fill is recomputed from both current and max health. The float cast avoids integer
            // division, so 30 of 120 gives 0.25 instead of 0.
            bindings.MultiBind<int, int, float>(viewModel.CurrentHealth, viewModel.MaxHealth,
                   v => EnemyShipHealthOverlay.FillAmount = v,
                (currentHealth, maxHealth) => (float)currentHealth / maxHealth);

            // Aether fill uses the same ratio: 15 current of 60 max gives 0.25.
            bindings.Bind(viewModel.Aether, EnemyShipAetherOverlay.FillAmount(), aether => (float)aether.CurrentAether / aether.MaxAether);

            BindAnimations(viewModel, mUiConfig);
        }

        private void BindAnimations(IShipViewModel viewModel, IUiConfiguration uiConfig) {
            Color healColor = uiConfig.HealColor.ToUnity();
            Color damageColor = uiConfig.DamageColor.ToUnity();
            Color highlightAetherColor = uiConfig.HighlightAetherColor.ToUnity();

            // Each health change is tested against the previous value. A drop flashes the
            // highlight in the damage color and a rise flashes it in the heal color, fading to the
            // same color at zero alpha, with 1 as the last argument. An equal value matches
            // neither test.
            mShipAnimations.Linear(viewModel.CurrentHealth, (old, v) => v < old, HealthHighlightColor.Color(), damageColor, damageColor.Alpha(0), 1);
            mShipAnimations.Linear(viewModel.CurrentHealth, (old, v) => v > old, HealthHighlightColor.Color(), healColor, healColor.Alpha(0), 1);

            // Aether flashes on every change in either direction, since its predicate always
            // returns true.
            mShipAnimations.Linear(viewModel.Aether, (o, v) => true, AetherHighlightColor.Color(), highlightAetherColor, highlightAetherColor.Alpha(0), 1);

            mAnimations.Initialize();
        }
    }
}
