/*
 * Builds a description panel with a name label and a flavor-text label, and controls its
 * visibility through a single derived flag, mVisibility. Of the two public SetData overloads, the
 * mission one shows the panel only while a tooltip is open, a character is shown and no spawn is
 * selected, and fills the labels from the shown character's skill. The skill overload shows one
 * fixed skill while it is marked visible and a tooltip is open. Dispose releases the animations if
 * created, then the bindings, then the base.
 */
using Dalvevio.Unity;
using RENSAREN.Client.Interfaces.UserInterface.DescriptionPanel;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using UnityEngine;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using System;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using System.Collections.Generic;
using RENSAREN.Client.Interfaces.ViewModels;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.Client.UserInterface.Utilities;
using Dalvevio.Unity.NGUI.DataBinding;
using Dalvevio.Unity.Interfaces.Wrapper;
using Dalvevio.Unity.LocalizationManagment;

namespace RENSAREN.Client.UserInterface.DescriptionPanel
{
    /// <summary>
    /// DescriptionPanel class
    /// </summary>
    public class DescriptionPanelLogic : AParsedUserInterfaceBase, IDescriptionPanel
    {
        /// <summary>
        /// Animations that show and hide the panel.
        /// </summary>
        private AnimationRepository mAnimations;
        
        /// <summary>
        /// The ui context passed in with the data.
        /// </summary>
        private IUIContext mUiContext;

        /// <summary>
        /// DescriptionPanel
        /// </summary>
        public ILogicPanel DescriptionPanel { private set; get; }

        /// <summary>
        /// FlavorText
        /// </summary>
        public ILogicLabel FlavorText { private set; get; }

        /// <summary>
        /// Name
        /// </summary>
        public ILogicLabel Name { private set; get; }

        /// <summary>
        /// Create a new instance
        /// </summary>
        /// <param name="source">The AssetBundle containing the user interface</param>
        public DescriptionPanelLogic(AssetBundle source)
            : base("UserInterface/CombatUI/Panels/DescriptionPanel", source) 
        {
            // Creating the elements here means the panel and both labels exist before any SetData
            // call binds text or visibility to them.
            CreateLogicInstances();
        }

        /// <summary>
        /// Creates the logic instances.
        /// </summary>
        private void CreateLogicInstances()
        {
            LogicElementList = new List<ILogicElement>();
            // The root panel has no parent, and its path names the panel inside the asset; each
            // label path sits under the same root.
            DescriptionPanel = new LogicPanel(null, "/DescriptionPanel/DescriptionPanel");
            // Handing the root to the base Panel property is what Show, Hide and AttachToAnchor
            // work on.
            Panel = DescriptionPanel;
            FlavorText = new LogicLabel(DescriptionPanel, "/DescriptionPanel/ScaleGroup/FlavorText");
            // Each label is registered both in LogicElementList and as a child of the root panel.
            LogicElementList.Add(FlavorText);
            DescriptionPanel.Children.Add(FlavorText);
            Name = new LogicLabel(DescriptionPanel, "/DescriptionPanel/ScaleGroup/Name");
            LogicElementList.Add(Name);
            DescriptionPanel.Children.Add(Name);
        }

        public override void Dispose()
        {
            // mAnimations stays null until a SetData overload runs, so it is checked; mBindings is
            // created with the instance and needs no check.
            if (mAnimations != null)
                mAnimations.Dispose();
            mBindings.Dispose();
            base.Dispose();
        }
        
        private readonly BindingRepository mBindings = new BindingRepository();
        /// <summary>
        /// Both SetData overloads write their combined conditions into this one flag, and the
        /// panel's visibility follows it.
        /// </summary>
        private readonly ObservableBool mVisibility = new ObservableBool();

        public void SetData(IMissionViewModel mission, Func<ICharacterViewModel, ISkillViewModel> skillGetter, IAnchorWrapper alternateAnchor, IObservableValue<bool> isTooltipOpen, IUIContext uiContext)
        {
            mUiContext = uiContext;
            mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);
            AttachToAnchor(alternateAnchor);
            // Example: tooltip open, shown character set and spawn selection null gives true; any
            // spawn selection or a null shown character gives false.
            mBindings.MultiBind(
                isTooltipOpen, mission.SpawnSelection, mission.CharacterSelection.ShownCharacter, 
                Observable.SetValue(mVisibility), (tooltip, spawn, shown) => tooltip && shown != null && spawn == null);

            // Each action re-checks the current flag, so Show or Hide runs only if visibility
            // still matches the trigger.
            mAnimations.TriggerOn(mVisibility, Is.True)
                .Do(() => { if (mVisibility.Value) Show(); });

            mAnimations.TriggerOn(mVisibility, Is.False)
                .Do(() => { if (!mVisibility.Value) Hide(); });
            
            // Whenever the shown character is non-null, skillGetter picks its skill, and the
            // private SetData binds that skill's texts.
            mBindings.BindHierarchicalNotNull(mission.CharacterSelection.ShownCharacter, skillGetter, SetData);
            // Initialization comes after every binding is declared, and the animations are started
            // last.
            mBindings.Initialize();
            mAnimations.Initialize();
        }

        public void SetData(ISkillViewModel spell, IObservableValue<bool> isVisible, IObservableValue<bool> isTooltipOpen, IUIContext uiContext)
        {
            mUiContext = uiContext;
            mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);

            // Example: visible true and tooltip false gives false; the panel shows only when both
            // are true.
            mBindings.MultiBind(isVisible, isTooltipOpen, Observable.SetValue(mVisibility), (visible, tooltip) => tooltip && visible);
            
            mBindings.Bind(mVisibility, this.Visible());
            
            // The name and description are passed through the localization manager before they are
            // written to the labels.
            mBindings.BindOnce(spell.Name, Element.Text(Name), v => LocalizationManager.Instance.TranslateText(v));
            mBindings.BindOnce(spell.Description, Element.Text(FlavorText), v => LocalizationManager.Instance.TranslateText(v));
            
            mBindings.Initialize();
        }

        /// <summary>
        /// Writes into the repository it is given rather than mBindings, so the bindings it makes
        /// stay tied to that repository.
        /// </summary>
        private void SetData(ISkillViewModel skill, BindingRepository bindings)
        {
            bindings.BindOnce(skill.Name, Element.Text(Name), v => LocalizationManager.Instance.TranslateText(v));
            bindings.BindOnce(skill.Description, Element.Text(FlavorText), v => LocalizationManager.Instance.TranslateText(v));
        }

        /// <summary>
        /// Abstract method, which is executed after parsing
        /// </summary>
        protected override void InitializeLogicClass()
        {
        }
    }
}
