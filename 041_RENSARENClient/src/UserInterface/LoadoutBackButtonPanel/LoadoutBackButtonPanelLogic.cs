/*
 * Logic side of the loadout back button panel, loaded from its UI prefab path and an optional
 * asset bundle. The constructor builds logic elements for the panel, its button and its intro and
 * outro tweeners. One of the SetData overloads must then be called to wire the show and hide
 * animation and, optionally, a click action on the button. Dispose releases the animations if
 * SetData created them, then the bindings, then the base.
 */
using System;
using System.Collections.Generic;
using RENSAREN.Client.Mission;
using RENSAREN.Client.Interfaces;
using RENSAREN.Client.Interfaces.Instrumentations;
using RENSAREN.Client.Interfaces.Mission.Player;
using RENSAREN.Client.Settings;
using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.Client.UserInterface.LoadingScenePanel;
using RENSAREN.Client.Interfaces.Mission;
using RENSAREN.UnityCommons.Interfaces.Utilities;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using Dalvevio.Unity.Facebook.Core;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.LoadoutBackButtonPanel;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.LoadoutBackButtonPanel
{
    public class LoadoutBackButtonPanelLogic : AParsedUserInterfaceBase, ILoadoutBackButtonPanel, IUserInterfaceBase, IValidProvider, IDisposable
    {
        /// <summary>
        /// Created in GeneralBindings, so it stays null until one of the SetData overloads runs.
        /// </summary>
        private AnimationRepository mAnimations;

        public ILogicPanel LoadoutBackButtonPanel { get; private set; }

        public ILogicButton Button { get; private set; }

        public ILogicTweener IntroTween { get; private set; }

        public ILogicTweener OutroTween { get; private set; }

        private readonly BindingRepository mBindings = new BindingRepository();

        public LoadoutBackButtonPanelLogic(AssetBundle source = null)
            : base("UserInterface/MetaUI/Panels/LoadoutBackButtonPanel", source)
        {
            CreateLogicInstances();
        }

        /// <summary>
        /// Each child element is created with the panel as its parent and a path below the panel's
        /// root, then added both to the flat LogicElementList and to the panel's Children. The
        /// panel itself is stored in the base Panel property but is not added to LogicElementList.
        /// </summary>
        private void CreateLogicInstances()
        {
            LogicElementList = new List<ILogicElement>();

            LoadoutBackButtonPanel = new LogicPanel(null, "/LoadoutBackButtonPanel/LoadoutBackButtonPanel");
            Panel = LoadoutBackButtonPanel;

            Button = new LogicButton(LoadoutBackButtonPanel, "/LoadoutBackButtonPanel/ButtonGroup/Button");
            LogicElementList.Add(Button);
            LoadoutBackButtonPanel.Children.Add(Button);

            IntroTween = new LogicTweener(LoadoutBackButtonPanel, "/LoadoutBackButtonPanel/IntroTween");
            LogicElementList.Add(IntroTween);
            LoadoutBackButtonPanel.Children.Add(IntroTween);

            OutroTween = new LogicTweener(LoadoutBackButtonPanel, "/LoadoutBackButtonPanel/OutroTween");
            LogicElementList.Add(OutroTween);
            LoadoutBackButtonPanel.Children.Add(OutroTween);
        }

        protected override void InitializeLogicClass()
        {
        }

        public void SetData(IUIContext uiContext)
        {
            GeneralBindings(uiContext);
        }

        private void GeneralBindings(IUIContext uiContext)
        {
            // Builds the animation repository on the context's update dispatcher and binds
            // IntroTween and OutroTween as this panel's show and hide animations. The bindings are
            // then initialised before the animations.
            mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);
            mAnimations.BindBasicShowHideAnimation(IntroTween, OutroTween, this);
            mBindings.Initialize();
            mAnimations.Initialize();
        }

        public void SetData(Action clickAction, IUIContext uiContext)
        {
            // The click binding is registered before GeneralBindings, so the mBindings.Initialize
            // call there includes it.
            mBindings.Click(Button, clickAction);
            GeneralBindings(uiContext);
        }

        public override void Dispose()
        {
            // The null check covers a panel that is disposed before any SetData call.
            if (mAnimations != null) mAnimations.Dispose();
            mBindings.Dispose();
            base.Dispose();
        }
    }
}
