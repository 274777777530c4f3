/*
 * Drives one skill button in the combat UI by wiring logic wrappers for the panel's button, icon,
 * cost label and cost sprite to character view models through bindings. The constructor builds the
 * wrappers, and the public SetData stores the observables, binds panel visibility and hands the
 * shown character's skill, derived by transform, to the private SetData together with a binding
 * and animation repository. That private overload fills mIsAvailable, which drives the enabled,
 * saturation and colour bindings. Dispose releases the animations, if SetData created them, then
 * the bindings, then the base.
 */
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.LocalizationManagment;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.Tutorial;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.SkillButtonPanel;
using RENSAREN.Client.Interfaces.ViewModels;
using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.Client.UserInterface.Utilities;
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.SkillButtonPanel
{
    public class SkillButtonPanelLogic : AParsedUserInterfaceBase, ISkillButtonPanel
    {
        private readonly BindingRepository mBindings = new BindingRepository();

        /// <summary>
        /// Shared derived flag, written by one multi-binding in the private SetData and read by
        /// four others, so every availability visual follows the same rule.
        /// </summary>
        private readonly IObservableVariable<bool> mIsAvailable = new ObservableBool();

        private IObservableValue<ISpawnSelectionViewModel> mSpawnSelection;
        private IObservableValue<ICharacterViewModel> mActiveCharacter;
        private IObservableValue<ICharacterViewModel> mShownCharacter;

        private AnimationRepository mAnimations;

        public ILogicPanel SkillButtonPanel { get; private set; }

        public ILogicCheckbox Button { get; private set; }

        public ILogicButton ButtonSubConnector { get; private set; }

        public ILogicSimpleTexture Icon { get; private set; }

        public ILogicSprite IconAether { get; private set; }

        public ILogicLabel SkillCosts { get; private set; }

        public SkillButtonPanelLogic(AssetBundle source = null) : base(@"UserInterface/CombatUI/Panels/SkillButtonPanel", source)
        {
            // Wrappers are created here so the properties are non-null before SetData binds
            // against them.
            CreateLogicInstances();
        }

        private void CreateLogicInstances()
        {
            LogicElementList = new List<ILogicElement>();

            // The root panel has no parent and is assigned to Panel but not added to
            // LogicElementList, while each of the five children goes into both LogicElementList
            // and the panel's Children.
            SkillButtonPanel = new LogicPanel(null, @"/SkillButtonPanel/SkillButtonPanel");
            Panel = SkillButtonPanel;

            Button = new LogicCheckbox(SkillButtonPanel, @"/SkillButtonPanel/ButtonGroup/ScaleGroup/Button");
            LogicElementList.Add(Button);
            SkillButtonPanel.Children.Add(Button);

            ButtonSubConnector = new LogicButton(SkillButtonPanel, @"/SkillButtonPanel/ButtonGroup/ScaleGroup/ButtonSubConnector");
            LogicElementList.Add(ButtonSubConnector);
            SkillButtonPanel.Children.Add(ButtonSubConnector);

            Icon = new LogicSimpleTexture(SkillButtonPanel, @"/SkillButtonPanel/ButtonGroup/ScaleGroup/Icon");
            LogicElementList.Add(Icon);
            SkillButtonPanel.Children.Add(Icon);

            IconAether = new LogicSprite(SkillButtonPanel, @"/SkillButtonPanel/SkillCostGroup/IconAether");
            LogicElementList.Add(IconAether);
            SkillButtonPanel.Children.Add(IconAether);

            SkillCosts = new LogicLabel(SkillButtonPanel, @"/SkillButtonPanel/SkillCostGroup/SkillCosts");
            LogicElementList.Add(SkillCosts);
            SkillButtonPanel.Children.Add(SkillCosts);
        }

        public void SetData(IObservableValue<ICharacterViewModel> shownCharacter,
                            IObservableValue<ICharacterViewModel> activeCharacter,
                            Func<ICharacterViewModel, ISkillViewModel> transform,
                            IObservableValue<ISpawnSelectionViewModel> spawnSelection,
                            IObservableVariable<bool> isTooltipOpen,
                            IReactiveTutorialSystem reactiveTutorialSystem,
                            IObservableValue<bool> isVisible,
                            IUIContext uiContext)
        {
            // mAnimations exists only once SetData has run, which is why Dispose checks it for
            // null.
            mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);

            mShownCharacter = shownCharacter;
            mActiveCharacter = activeCharacter;

            mSpawnSelection = spawnSelection;

            // Hidden unless both hold, so visible true with a null character still hides the
            // panel.
            mBindings.MultiBind(isVisible, shownCharacter, SkillButtonPanel.Visible(),
                                (visible, character) => visible && (character != null));

            mBindings.BindHierarchicalNotNull(shownCharacter, transform, SetData, uiContext.UpdateDispatcher);
            mBindings.Tooltip(Button, isTooltipOpen.SetValue());

            // Runs after all bindings and animations are registered.
            mBindings.Initialize();
            mAnimations.Initialize();
        }

        private void SetData(ISkillViewModel skill, BindingRepository bindings, AnimationRepository animations)
        {
            // Shown and active character are read inside the lambda rather than passed as sources.
            // Example: skill enabled and no spawn selection, but the shown character is not the
            // active one, gives false.
            bindings.MultiBind(skill.IsEnabled, mSpawnSelection, mIsAvailable.SetValue(),
                               (available, selection) => available && (selection == null) && (mShownCharacter.Value == mActiveCharacter.Value));

            // Checked only when the selected skill's Id equals this skill's Id cast to int, and a
            // null selection unchecks the button.
            bindings.Bind(skill.SelectedSkillData,
                          v => Button.Value = v,
                          s => (s != null) && (s.Id == (int)skill.Id));
            bindings.Click(Button, skill.ToggleActivation);

            bindings.BindOnce(skill.Icon, Icon.Texture(), IconPathes.Button);

            bindings.Bind<bool>(mIsAvailable, Button.Enabled());
            bindings.Bind<bool>(mIsAvailable, ButtonSubConnector.Enabled());

            bindings.Bind<bool>(mIsAvailable, Icon.SaturationToBool());

            // The cost is formatted with the invariant culture and inserted into the localized
            // cost template.
            bindings.Bind(skill.RageCosts, SkillCosts.Text(), c => LocalizationManager.Instance.TranslateText("CombatUserInterface_SkillDescription_Costs", c.ToString(CultureInfo.InvariantCulture)));

            var colorAvailable = Color.white;
            // Each channel is a byte value divided by 255 to give Unity's 0 to 1 range.
            var colorUnavailable = new Color(230.0f / 255.0f, 75.0f / 255.0f, 60.0f / 255.0f);

            bindings.Bind<bool, Color>(mIsAvailable, SkillCosts.Color(), available => available ? colorAvailable : colorUnavailable);
            bindings.Bind<bool, Color>(mIsAvailable, IconAether.Color(), available => available ? colorAvailable : colorUnavailable);

            // Plays the activation sound when the requirements flag reports true.
            animations.PlaySoundIf(skill.AreRequirementsFullfilled, Is.True, "Sound/UI/UI_Activated_0000");
        }

        public override void Dispose()
        {
            // Skips animation cleanup when SetData never ran.
            if (mAnimations != null)
                mAnimations.Dispose();

            mBindings.Dispose();
            base.Dispose();
        }

        protected override void InitializeLogicClass()
        {
        }
    }
}
