/*
 * Builds one turn-order slot button for the combat UI and drives it from a turn slot view model.
 * The constructor maps the prefab's paths to logic elements under one root panel. SetData then
 * binds the slot's active state, current character and ownership to those elements. When the slot
 * becomes active, the scale group animates between 0.8 and 1 and the light shows. While a
 * character fills the slot, the button is enabled, the character's icon is loaded, and hovering
 * toggles its stats and the shared skill-description flag. Dispose expects SetData to have run
 * first, because it disposes the animation repository that SetData creates.
 */
using System.Collections.Generic;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface.OrderButtonPanel;
using RENSAREN.Client.Interfaces.ViewModels;
using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.Client.UserInterface.Utilities;
using RENSAREN.Client.Interfaces.UserInterface;
using UnityEngine;
using Helper = RENSAREN.Client.UserInterface.Utilities.Anim;

namespace RENSAREN.Client.UserInterface.OrderButtonPanel
{
    public class OrderButtonPanelLogic : AParsedUserInterfaceBase, IOrderButtonPanel
    {
        public ILogicPanel OrderButtonPanel { get; private set; }
        public ILogicSprite LightOn { get; private set; }
        public ILogicGameObject ScaleGroup { get; private set; }
        public ILogicButton Button { get; private set; }
        public ILogicSimpleTexture Icon { get; private set; }
        public ILogicSprite Background { get; private set; }

        /// <summary>
        /// Scale of ScaleGroup while the slot is inactive; InitializeLogicClass also sets it as the
        /// starting scale, so the first activation animates from the value already shown.
        /// </summary>
        private const float INACTIVE_SCALE = 0.8f;
        private const float ACTIVE_SCALE = 1f;

        /// <summary>
        /// Set by OnCharacterChanged to the latest non-null character, so HidePreviousStats can
        /// switch that character's stats off when the slot changes.
        /// </summary>
        private ICharacterViewModel mPreviousSelectedCharacter;
        private readonly BindingRepository mBindings = new BindingRepository();
        /// <summary>
        /// Flag shared with whoever supplied it; this panel writes true on hover enter and false on
        /// hover exit or on a character change.
        /// </summary>
        private IObservableVariable<bool> mShowSkillDescriptions;
        private bool mCurrentShowSkillDescriptionValue;

        private AnimationRepository mAnimations;
        private IUIContext mUiContext;

        public OrderButtonPanelLogic(AssetBundle source = null)
            : base("UserInterface/CombatUI/Panels/OrderButtonPanel", source)
        {
            CreateLogicInstances();
        }

        private void CreateLogicInstances()
        {
            // Each element goes into both LogicElementList and the root panel's Children, and its
            // path is relative to the prefab root.
            LogicElementList = new List<ILogicElement>();
            OrderButtonPanel = new LogicPanel(null, "/OrderButtonPanel/OrderButtonPanel");
            Panel = OrderButtonPanel;

            LightOn = new LogicSprite(OrderButtonPanel, "/OrderButtonPanel/LightGroup/LightOn");
            LogicElementList.Add(LightOn);
            OrderButtonPanel.Children.Add(LightOn);

            ScaleGroup = new LogicGameObject(OrderButtonPanel, "/OrderButtonPanel/ScaleGroup");
            LogicElementList.Add(ScaleGroup);
            OrderButtonPanel.Children.Add(ScaleGroup);

            Button = new LogicButton(OrderButtonPanel, "/OrderButtonPanel/ScaleGroup/ButtonGroup/ButtonScaleGroup/Button");
            LogicElementList.Add(Button);
            OrderButtonPanel.Children.Add(Button);

            Icon = new LogicSimpleTexture(OrderButtonPanel, "/OrderButtonPanel/ScaleGroup/ButtonGroup/ButtonScaleGroup/Icon");
            LogicElementList.Add(Icon);
            OrderButtonPanel.Children.Add(Icon);

            Background = new LogicSprite(OrderButtonPanel, "/OrderButtonPanel/ScaleGroup/ButtonGroup/ButtonScaleGroup/Background");
            LogicElementList.Add(Background);
            OrderButtonPanel.Children.Add(Background);

        }

        protected override void InitializeLogicClass()
        {
            Icon.Transparency = true;
            ScaleGroup.Scale = INACTIVE_SCALE;
        }

        public void SetData(ITurnOrderSlotViewModel slot, IObservableValue<bool> isVisible, IObservableVariable<bool> showSkillDescriptions, IUIContext uiContext)
        {
            mUiContext = uiContext;
            mShowSkillDescriptions = showSkillDescriptions;
            // A new repository is made on each SetData call and runs on the UI context's update
            // dispatcher.
            mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);

            mBindings.Bind(isVisible, (Utilities.Panel.Visible(this)));

            
            // The two Alternate pairs move the scale between 0.8 and 1 in both directions, with a
            // duration argument of 0.125.
            mAnimations.TriggerOn(slot.IsActive).Linear(
                Utilities.Element.Scale(ScaleGroup),
                Helper.Alternate(INACTIVE_SCALE, ACTIVE_SCALE),
                Helper.Alternate(ACTIVE_SCALE, INACTIVE_SCALE),
                0.125f
                );

            mBindings.Bind(slot.IsActive, Utilities.Element.Visible(LightOn));

            // The button is enabled only while CurrentCharacter is not null.
            mBindings.Bind(slot.CurrentCharacter, Utilities.Element.Enabled(Button), Is<ICharacterViewModel>.NotNull);
            mBindings.Bind(slot.CurrentCharacter, HidePreviousStats);
            // When the slot is empty, the icon shows the fixed placeholder texture resolved
            // through IconPathes.Button.
            mBindings.ConditionalBind(slot.CurrentCharacter, Utilities.Image.Texture<ICharacterViewModel>(Icon, IconPathes.Button("GUI/Textures/Champions/john_doe")), Is<ICharacterViewModel>.NullPredicate);

            // For each non-null character, OnCharacterChanged receives a bindings and an animation
            // repository to register that character's own bindings in.
            mBindings.BindHierarchicalNotNull(slot.CurrentCharacter, OnCharacterChanged, uiContext.UpdateDispatcher);
            mBindings.BindFriendFoeColors(slot.IsOwn, Background, uiContext.Config);

            // Both repositories are initialized only after every binding and animation has been
            // registered.
            mBindings.Initialize();
            mAnimations.Initialize();
        }

        /// <summary>
        /// Runs on every character change, including to null, and acts only if a character was seen
        /// before.
        /// </summary>
        private void HidePreviousStats(ICharacterViewModel message)
        {
            if (mPreviousSelectedCharacter != null)
            {
                mPreviousSelectedCharacter.DontShowStats();
                HideDescription();
            }
        }

        private void OnCharacterChanged(ICharacterViewModel character, BindingRepository bindings, AnimationRepository animations)
        {
            mPreviousSelectedCharacter = character;
            // The icon is bound once, with the character's icon value mapped through
            // IconPathes.Button to a texture path.
            bindings.BindOnce(character.Icon, (Utilities.Image.Texture(Icon)), IconPathes.Button);
            bindings.Tooltip(Button, (b => OnToolTip(b, character)));

            var greenColor = Color.green;
            var redColor = Color.red;
            // Friend or foe colour is chosen by the character's IsOwn flag and converted to a
            // Unity colour; it is the colour both health animations return to.
            var friendfoeColor = character.IsOwn ? mUiContext.Config.FriendColor.ToUnity() : mUiContext.Config.FoeColor.ToUnity();

            // Triggers only when health falls, e.g. 100 to 80 gives 80 < 100, animating the
            // background from red over a duration argument of 1.75.
            animations.Linear(
                            character.CurrentHealth,
                            (old, v) => v < old,
                            Utilities.Element.Color(Background),
                            redColor,
                            friendfoeColor,
                            1.75f
                            );
            // Triggers only when health rises, e.g. 60 to 75, using green with the same duration.
            animations.Linear(
                character.CurrentHealth,
                (old, v) => v > old,
                Utilities.Element.Color(Background),
                greenColor,
                friendfoeColor,
                1.75f
                );
        }

        /// <summary>
        /// The enter argument is true when the pointer enters the button and false when it leaves.
        /// </summary>
        private void OnToolTip(bool enter, ICharacterViewModel character)
        {
            if (enter)
            {
                character.ShowStats();
                ShowDescription();
            }
            else
            {
                character.DontShowStats();
                HideDescription();
            }
        }

        private void HideDescription()
        {
            mShowSkillDescriptions.Value = false;
        }

        private void ShowDescription()
        {
            mShowSkillDescriptions.Value = true;
        }

        /// <summary>
        /// Animations are disposed first, then bindings, and finally the base panel.
        /// </summary>
        public override void Dispose()
        {
            mAnimations.Dispose();
            mBindings.Dispose();
            base.Dispose();
        }
    }
}
