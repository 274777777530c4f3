/*
 * Wraps the loadout action button prefab: the constructor resolves the panel, its button and the
 * intro and outro tweeners by path, and SetData later wires them to a loadout view model. The
 * button's enabled state follows the view model's IsValid, its label is a localized key picked
 * from the match type, and the two tweeners drive the panel's show and hide animation. The
 * animation repository exists only once SetData has run, which Dispose allows for.
 */
using System.Collections.Generic;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.LoadoutActionButtonPanel;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.Client.UserInterface.Utilities;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.LoadoutActionButtonPanel
{
    public class LoadoutActionButtonPanelLogic : AParsedUserInterfaceBase,
        ILoadoutActionButtonPanel
    {
        private AnimationRepository mAnimations;

        public ILogicPanel LoadoutActionButtonPanel { get; private set; }

        public ILogicButton Button { get; private set; }

        public ILogicTweener IntroTween { get; private set; }

        public ILogicTweener OutroTween { get; private set; }

        private readonly BindingRepository mBindings = new BindingRepository();

        public LoadoutActionButtonPanelLogic(AssetBundle source)
            : base("UserInterface/MetaUI/Panels/LoadoutActionButtonPanel", source)
        {
            CreateLogicInstances();
        }

        /// <summary>
        /// Paths are relative to the prefab root; the panel becomes the base Panel, while each
        /// child is added both to LogicElementList and to the panel's Children.
        /// </summary>
        private void CreateLogicInstances()
        {
            LogicElementList = new List<ILogicElement>();

            LoadoutActionButtonPanel = new LogicPanel(null, "/LoadoutActionButtonPanel/LoadoutActionButtonPanel");
            Panel = LoadoutActionButtonPanel;

            Button = new LogicButton(LoadoutActionButtonPanel, "/LoadoutActionButtonPanel/ButtonGroup/Button");
            LogicElementList.Add(Button);
            LoadoutActionButtonPanel.Children.Add(Button);

            IntroTween = new LogicTweener(LoadoutActionButtonPanel, "/LoadoutActionButtonPanel/IntroTween");
            LogicElementList.Add(IntroTween);
            LoadoutActionButtonPanel.Children.Add(IntroTween);

            OutroTween = new LogicTweener(LoadoutActionButtonPanel, "/LoadoutActionButtonPanel/OutroTween");
            LogicElementList.Add(OutroTween);
            LoadoutActionButtonPanel.Children.Add(OutroTween);
        }

        protected override void InitializeLogicClass()
        {
        }

        /// <summary>
        /// Only MatchType.VsArtificialIntelligence yields the loadout label key; every other match
        /// type falls to the default and gets the matchmaking key.
        /// </summary>
        private string SelectTextForMatchType(MatchType matchType)
        {
            switch (matchType)
            {
                case MatchType.VsArtificialIntelligence:
                    return "LoadoutActionButtonPanel_ButtonLoadout";
                default:
                    return "LoadoutActionButtonPanel_ButtonMatchmaking";
            }
        }

        /// <summary>
        /// Creates the animation repository from the context's update dispatcher, registers the
        /// bindings and the show/hide animation, and initializes both repositories last, after
        /// everything is registered.
        /// </summary>
        public void SetData(ILoadoutViewModel loadoutViewModel, MatchType matchType, IUIContext uiContext)
        {
            mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);
            mBindings.Bind(loadoutViewModel.IsValid, Button.Enabled());
            // The label text is bound once from the key chosen for this match type.
            mBindings.BindLocalizedTextOnce(SelectTextForMatchType(matchType), Button.Text());
            mAnimations.BindBasicShowHideAnimation(IntroTween, OutroTween, this);
            mBindings.Initialize();
            mAnimations.Initialize();
        }

        public override void Dispose()
        {
            // mAnimations is only created in SetData, so a panel disposed before SetData ran has
            // none to dispose.
            if (mAnimations != null)
                mAnimations.Dispose();
            mBindings.Dispose();

            base.Dispose();
        }
    }
}
