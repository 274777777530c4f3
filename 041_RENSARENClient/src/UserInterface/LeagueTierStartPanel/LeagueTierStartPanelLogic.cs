/*
 * Wraps a start panel loaded from its resource path, whose OK button triggers a league signup
 * through a view model. Construction builds logic wrappers for the button, sprites and texture,
 * registering each in the element list and as a child of the root panel. SetData has to run before
 * a click is handled: it stores the view model and close callback and binds the button. A click
 * runs the caller's signup callback, then the close callback, then Signup on the view model.
 */
namespace RENSAREN.Client.UserInterface.LeagueTierStartPanel
{
    using System;
    using System.Collections.Generic;
    using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
    using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
    using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
    using Dalvevio.Unity.NGUI.DataBinding;
    using RENSAREN.Client.Interfaces.UserInterface.LeagueTierStartPanel;
    using RENSAREN.Client.Interfaces.ViewModels.Leagues;
    using UnityEngine;

    public class LeagueTierStartPanelLogic : AParsedUserInterfaceBase, ILeagueTierStartPanel
    {
        public ILogicPanel LeagueTierStartPanel { get; private set; }
        public ILogicButton OkButton { get; private set; }
        public ILogicSprite OkIcon { get; private set; }
        public ILogicSimpleTexture Icon { get; private set; }
        public ILogicSprite TitleBackground { get; private set; }
        public ILogicSprite TitleLineBottom { get; private set; }
        public ILogicSprite TitleLineTop { get; private set; }

        /// <summary>
        /// Holds the click binding made in SetData; created once per panel and disposed together
        /// with it.
        /// </summary>
        private readonly BindingRepository mBindings = new BindingRepository();

        private ILeagueSignupViewModel mLeagueSignup;
        private Action mCloseCallback;

        public LeagueTierStartPanelLogic(AssetBundle source) : base(@"UserInterface/MetaUI/Panels/LeagueTierStartPanel", source)
        {
            CreateLogicInstances();
        }

        private void CreateLogicInstances()
        {
            // Every element below follows the same three steps: construct it with the root panel
            // as parent, add it to LogicElementList, and add it to the root's Children.
            LogicElementList = new List<ILogicElement>();
            LeagueTierStartPanel = new LogicPanel(null, @"/LeagueTierStartPanel/LeagueTierStartPanel");
            // The root panel is also exposed through the base class's Panel property.
            Panel = LeagueTierStartPanel;
            OkButton = new LogicButton(LeagueTierStartPanel, @"/LeagueTierStartPanel/GeneralGroup/OkScaleGroup/OkButton");
            LogicElementList.Add(OkButton);
            LeagueTierStartPanel.Children.Add(OkButton);
            OkIcon = new LogicSprite(LeagueTierStartPanel, @"/LeagueTierStartPanel/GeneralGroup/OkScaleGroup/OkButton/OkIcon");
            LogicElementList.Add(OkIcon);
            LeagueTierStartPanel.Children.Add(OkIcon);
            Icon = new LogicSimpleTexture(LeagueTierStartPanel, @"/LeagueTierStartPanel/Icon");
            LogicElementList.Add(Icon);
            LeagueTierStartPanel.Children.Add(Icon);
            TitleBackground = new LogicSprite(LeagueTierStartPanel, @"/LeagueTierStartPanel/TitleGroup/BackgroundGroup/TitleBackground");
            LogicElementList.Add(TitleBackground);
            LeagueTierStartPanel.Children.Add(TitleBackground);
            TitleLineBottom = new LogicSprite(LeagueTierStartPanel, @"/LeagueTierStartPanel/TitleGroup/BackgroundGroup/TitleLineBottom");
            LogicElementList.Add(TitleLineBottom);
            LeagueTierStartPanel.Children.Add(TitleLineBottom);
            TitleLineTop = new LogicSprite(LeagueTierStartPanel, @"/LeagueTierStartPanel/TitleGroup/BackgroundGroup/TitleLineTop");
            LogicElementList.Add(TitleLineTop);
            LeagueTierStartPanel.Children.Add(TitleLineTop);
        }

        public override void Dispose()
        {
            // Releases the click binding before calling base.Dispose.
            mBindings.Dispose();
            base.Dispose();
        }

        protected override void InitializeLogicClass()
        {
        }

        public void SetData(ILeagueSignupViewModel leagueSignup, Action onCloseCallback, Action onSignupCallback)
        {
            mCloseCallback = onCloseCallback;
            mLeagueSignup = leagueSignup;
            // The combined delegate runs onSignupCallback first and then OnSignupClicked on each
            // click; if onSignupCallback is null, the combination is OnSignupClicked alone.
            // Initialize is called only after the click has been registered.
            mBindings.Click(OkButton, onSignupCallback + OnSignupClicked);
            mBindings.Initialize();
        }

        private void OnSignupClicked()
        {
            // Runs the close callback before Signup; both fields stay null until SetData has been
            // called.
            mCloseCallback();
            mLeagueSignup.Signup();
        }
    }
}
