/*
 * Logic side of the loadout background panel, loaded from its UI prefab path and a required asset
 * bundle argument. The constructor builds logic elements for the panel and its intro and outro
 * tweeners. SetData binds them as the panel's show and hide animation on the context's update
 * dispatcher. Dispose releases the animations, then the bindings, then the base.
 */
using System;
using System.Collections.Generic;
using RENSAREN.Client.Interfaces;
using RENSAREN.Client.Interfaces.Instrumentations;
using RENSAREN.Client.Interfaces.Mission.Player;
using RENSAREN.Client.Settings;
using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.Client.UserInterface.LoadingScenePanel;
using RENSAREN.UnityCommons.Interfaces.Utilities;
using UnityEngine;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using Dalvevio.Unity.Facebook.Core;
using RENSAREN.Client.Interfaces.UserInterface.LoadoutBackgroundPanel;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;

namespace RENSAREN.Client.UserInterface.LoadoutBackgroundPanel
{
    public class LoadoutBackgroundPanelLogic : AParsedUserInterfaceBase, ILoadoutBackgroundPanel, IUserInterfaceBase, IValidProvider, IDisposable
    {
        /// <summary>
        /// Null until SetData creates it.
        /// </summary>
        private AnimationRepository mAnimations;

        public ILogicPanel LoadoutBackgroundPanel { get; private set; }

        public ILogicTweener IntroTween { get; private set; }

        public ILogicTweener OutroTween { get; private set; }

        private readonly BindingRepository mBindings = new BindingRepository();

        public LoadoutBackgroundPanelLogic(AssetBundle source)
            : base("UserInterface/MetaUI/Panels/LoadoutBackgroundPanel", source)
        {
            CreateLogicInstances();
        }

        /// <summary>
        /// Both tweeners are created under the panel and added to LogicElementList and to the
        /// panel's Children; the panel itself is only stored in the base Panel property.
        /// </summary>
        private void CreateLogicInstances()
        {
            LogicElementList = new List<ILogicElement>();

            LoadoutBackgroundPanel = new LogicPanel(null, "/LoadoutBackgroundPanel/LoadoutBackgroundPanel");
            Panel = LoadoutBackgroundPanel;

            IntroTween = new LogicTweener(LoadoutBackgroundPanel, "/LoadoutBackgroundPanel/IntroTween");
            LogicElementList.Add(IntroTween);
            LoadoutBackgroundPanel.Children.Add(IntroTween);

            OutroTween = new LogicTweener(LoadoutBackgroundPanel, "/LoadoutBackgroundPanel/OutroTween");
            LogicElementList.Add(OutroTween);
            LoadoutBackgroundPanel.Children.Add(OutroTween);
        }

        protected override void InitializeLogicClass()
        {
        }

        public void SetData(IUIContext uiContext)
        {
            // The bindings are initialised before the animations, in the same order as the back
            // button panel's GeneralBindings.
            mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);
            mAnimations.BindBasicShowHideAnimation(IntroTween, OutroTween, this);
            mBindings.Initialize();
            mAnimations.Initialize();
        }

        public override void Dispose()
        {
            // Skipped when SetData never ran, since mAnimations is only created there.
            if (mAnimations != null) mAnimations.Dispose();
            mBindings.Dispose();
            base.Dispose();
        }
    }
}
