/*
 * Drives the combat panel for the character currently shown in a mission. The constructor wraps
 * the prefab's panel, Aether label, background sprite, icon texture, button and red lamp as logic
 * elements. SetData then ties them to the mission view model. The panel's visibility follows the
 * mission's visibility and whether a character is shown. Each time the shown character becomes
 * non-null, that character's bindings and animations are set up again. SetData must run before the
 * per-character code, because that code reads the UI context stored there.
 */
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.LocalizationManagment;
using Dalvevio.Unity.NGUI.DataBinding;
using JetBrains.Annotations;
using RENSAREN.Client.Interfaces.Configuration;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.ActiveCharacterPanel;
using RENSAREN.Client.Interfaces.ViewModels;
using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.Client.UserInterface.Utilities;
using UnityEngine;
using Element = RENSAREN.Client.UserInterface.Utilities.Element;

namespace RENSAREN.Client.UserInterface.ActiveCharacterPanel
{
    public partial class ActiveCharacterPanelLogic : AParsedUserInterfaceBase, IActiveCharacterPanel
    {
        #region Fields & Constants

        /// <summary>
        /// Base length in seconds for tweens. The health colour flashes use 1.75 times it (1.75 s),
        /// and the Aether text tween uses it as is (1 s).
        /// </summary>
        private const float NUMBER_TWEEN_DURATION = 1f;
        /// <summary>
        /// Seconds the panel takes to fade in or out.
        /// </summary>
        private const float TRANSITION_TIME = 0.15f;

        /// <summary>
        /// Owns the panel-level bindings, including the hierarchical one that hands per-character
        /// binding repositories to OnActiveCharacterChanged. It is initialized at the end of
        /// SetData and disposed with the panel.
        /// </summary>
        private readonly BindingRepository mBindings = new BindingRepository();
        /// <summary>
        /// Holds the combined visibility written by the MultiBind in SetData: true only while the
        /// mission is visible and a character is shown.
        /// </summary>
        private readonly ObservableBool mIsPanelVisible = new ObservableBool();

        /// <summary>
        /// Stays null until SetData creates it on the UI context's update dispatcher.
        /// </summary>
        [CanBeNull]
        private AnimationRepository mAnimations;
        /// <summary>
        /// Set by SetData. OnActiveCharacterChanged and BindAnimations read its Config for friend,
        /// foe, heal and damage colours.
        /// </summary>
        [CanBeNull]
        private IUIContext mUiContext;

        #endregion
        #region Logic Element Properties

        /// <inheritdoc cref="IActiveCharacterPanel.ActiveCharacterPanel" />
        public ILogicPanel ActiveCharacterPanel { get; private set; }

        /// <summary>
        /// Shows the localized "ActiveCharacter_Aether" text built from the character's current
        /// rage.
        /// </summary>
        public ILogicLabel Aether { get; private set; }

        /// <summary>
        /// Tinted in the friend or foe colour, and briefly flashed when health changes.
        /// </summary>
        public ILogicSprite Background { get; private set; }

        public ILogicSimpleTexture Icon { get; private set; }

        public ILogicButton Button { get; private set; }

        /// <summary>
        /// Visible only for characters whose IsOwn is false.
        /// </summary>
        public ILogicSprite LampRed { get; private set; }

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="ActiveCharacterPanelLogic"/> class.
        /// </summary>
        public ActiveCharacterPanelLogic(AssetBundle source = null) : base("UserInterface/CombatUI/Panels/ActiveCharacterPanel", source)
        {
            // Fills every element property at construction, so InitializeLogicClass and SetData
            // can use them without null checks.
            CreateLogicInstances();
        }

        /// <summary>
        /// Each child is created with the panel as its parent, then added both to LogicElementList
        /// and to the panel's Children. The paths start at the prefab's root object.
        /// </summary>
        private void CreateLogicInstances()
        {
            LogicElementList = new System.Collections.Generic.List<ILogicElement>();

            ActiveCharacterPanel = new LogicPanel(null, "/ActiveCharacterPanel/ActiveCharacterPanel");
            // The panel is exposed through the base Panel property. Unlike its children, it is not
            // put into LogicElementList.
            Panel = ActiveCharacterPanel;

            Aether = new LogicLabel(ActiveCharacterPanel, "/ActiveCharacterPanel/AetherGroup/Aether");
            LogicElementList.Add(Aether);
            ActiveCharacterPanel.Children.Add(Aether);
            Background = new LogicSprite(ActiveCharacterPanel, "/ActiveCharacterPanel/ButtonGroup/ScaleGroup/Background");
            LogicElementList.Add(Background);
            ActiveCharacterPanel.Children.Add(Background);
            Icon = new LogicSimpleTexture(ActiveCharacterPanel, "/ActiveCharacterPanel/ButtonGroup/ScaleGroup/Icon");
            LogicElementList.Add(Icon);
            ActiveCharacterPanel.Children.Add(Icon);
            Button = new LogicButton(ActiveCharacterPanel, "/ActiveCharacterPanel/ButtonGroup/Button");
            LogicElementList.Add(Button);
            ActiveCharacterPanel.Children.Add(Button);
            LampRed = new LogicSprite(ActiveCharacterPanel, "/ActiveCharacterPanel/LampRed");
            LogicElementList.Add(LampRed);
            ActiveCharacterPanel.Children.Add(LampRed);
        }
        #region Initialize

        /// <inheritdoc />
        protected override void InitializeLogicClass()
        {
            Icon.Transparency = true;
        }

        #endregion

        /// <inheritdoc cref="IActiveCharacterPanel.SetData" />
        public void SetData([NotNull] IMissionViewModel missionViewModel, [NotNull] IObservableVariable<bool> showSkillDescriptions, IUIContext uiContext)
        {
            // Stored first because the character callback registered below reads mUiContext.Config
            // when it runs.
            mUiContext = uiContext;
            var shownCharacter = missionViewModel.CharacterSelection.ShownCharacter;

            mAnimations = new AnimationRepository(mUiContext.UpdateDispatcher);

            // The panel is visible only when the mission is visible and a character is shown; a
            // null character hides it (faded, see BindFadeInFadeOut).
            mBindings.MultiBind(missionViewModel.IsVisible, shownCharacter, mIsPanelVisible.SetValue(),
                (visible, character) => visible && character != null);
            // Whenever ShownCharacter changes to a non-null value, OnActiveCharacterChanged
            // receives the binding and animation repositories passed by BindHierarchicalNotNull.
            // showSkillDescriptions is captured so the button tooltip can write to it.
            mBindings.BindHierarchicalNotNull(shownCharacter, (character, bindings, animations) => OnActiveCharacterChanged(character, bindings, animations, showSkillDescriptions), mUiContext.UpdateDispatcher);
            BindFadeInFadeOut();

            // Both repositories are initialized only after all bindings and animations are
            // registered.
            mBindings.Initialize();
            mAnimations.Initialize();
        }

        /// <summary>
        /// Binds one character's icon, Aether text, friend/foe background colour, lamp visibility
        /// and tooltip. It then adds the health and rage animations to the same animation
        /// repository.
        /// </summary>
        private void OnActiveCharacterChanged(ICharacterViewModel activeCharacter, BindingRepository bindings, AnimationRepository animations, IObservableVariable<bool> showSkillDescriptions)
        {
            bindings.BindOnce(activeCharacter.Icon, Image.Texture(Icon), IconPathes.Button);
            // Sets the starting Aether text once. Later rage changes are handled by the tween in
            // BindAnimations.
            bindings.BindOnce(activeCharacter.CurrentRage.Value, Element.Text(Aether), v => LocalizationManager.Instance.TranslateText("ActiveCharacter_Aether", new object[] { v }));

            bindings.BindFriendFoeColors(activeCharacter.IsOwn, Background, mUiContext.Config);
            // The value is inverted: an own character (IsOwn true) hides the lamp, any other shows
            // it.
            bindings.BindOnce(activeCharacter.IsOwn, Element.Visible(LampRed), o => !o);

            // Tooltips
            bindings.Tooltip(Button, b => showSkillDescriptions.Value = b);

            // Uses the repository handed in for this character, not mAnimations.
            BindAnimations(activeCharacter, mUiContext.Config, animations);
        }

        /// <summary>
        /// The colours are read once, when the character is bound. Example: health dropping from
        /// 100 to 80 meets only the first condition (v &lt; old), so the background tweens from the
        /// damage colour back to the friend or foe colour over 1.75 s. A rise uses the heal colour
        /// instead, and an unchanged value starts neither tween.
        /// </summary>
        private void BindAnimations(ICharacterViewModel activeCharacter, IUiConfiguration uiConfig, AnimationRepository animations)
        {
            var healColor = uiConfig.HealColor.ToUnity();
            var damageColor = uiConfig.DamageColor.ToUnity();
            var targetColor = activeCharacter.IsOwn ? uiConfig.FriendColor.ToUnity() : uiConfig.FoeColor.ToUnity();
            animations.Linear(activeCharacter.CurrentHealth, (old, v) => v < old, Element.Color(Background), damageColor, targetColor, NUMBER_TWEEN_DURATION * 1.75f);
            animations.Linear(activeCharacter.CurrentHealth, (old, v) => v > old, Element.Color(Background), healColor, targetColor, NUMBER_TWEEN_DURATION * 1.75f);
            // The trigger accepts every rage change. It tweens the Aether text over 1 s, and each
            // step is formatted with the same localization key as the initial text.
            animations.TriggerOn(activeCharacter.CurrentRage, _ => true).Linear(Element.Text(Aether), NUMBER_TWEEN_DURATION, v => LocalizationManager.Instance.TranslateText("ActiveCharacter_Aether", new object[] { v }));

        }

        #region Dispose

        /// <inheritdoc />
        public override void Dispose()
        {
            // Disposes the animations first, then the bindings, then the base.
            mAnimations.Dispose();
            mBindings.Dispose();
            base.Dispose();
        }

        #endregion
    }
}
