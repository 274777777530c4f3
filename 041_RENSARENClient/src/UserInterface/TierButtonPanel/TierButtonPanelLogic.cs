/*
 * Wraps a tier button prefab from the asset bundle in logic elements and fills them from a league
 * tier. The tier colour tints the gradient, the frame and the button text, the icon texture comes
 * from the tier's resource path, and the button shows the translated tier name. SetData keeps the
 * view model, tier and callback so that a later click can ask the view model for that tier's board
 * and pass it to the callback. The animation repository exists only when the constructor with an
 * update dispatcher is used, and both SetData and Dispose use it.
 */
using System;
using System.Collections.Generic;
using RENSAREN.Client.Interfaces.UserInterface.TierButtonPanel;
using RENSAREN.Client.Interfaces.ViewModels;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Leagues;
using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.Client.UserInterface.Utilities;
using RENSAREN.Core.Compability.Interfaces.Timing;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Leagues;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.LocalizationManagment;
using Dalvevio.Unity.NGUI.DataBinding;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.TierButtonPanel
{
    public class TierButtonPanelLogic : AParsedUserInterfaceBase, ITierButtonPanel
    {
        public ILogicPanel TierButtonPanel { get; private set; }

        public ILogicGameObject ScaleGroup { get; private set; }

        public ILogicSimpleTexture Icon { get; private set; }

        public ILogicSprite Frame { get; private set; }

        public ILogicSprite Gradient { get; private set; }

        public ILogicButton Button { get; private set; }

        public ILogicSprite Shadow { get; private set; }

        /// <summary>
        /// Holds every binding and the click handler made in SetData, so they are initialized
        /// together and released in Dispose.
        /// </summary>
        private readonly BindingRepository mBindings = new BindingRepository();

        /// <summary>
        /// Assigned only in the constructor that takes an update dispatcher. It is initialized in
        /// SetData and disposed in Dispose.
        /// </summary>
        private readonly AnimationRepository mAnimations;

        /// <summary>
        /// These three fields are stored by SetData and read by OnShowTierLeaderboard when the
        /// button is clicked.
        /// </summary>
        private Action<ILeagueBoardViewModel> mShowLeagueBoard;

        private ILeagueViewModel mViewModel;

        private LeagueTier mTier;

        public TierButtonPanelLogic(AssetBundle source)
            : base("UserInterface/MetaUI/Panels/TierButtonPanel", source)
        {
            CreateLogicInstances();
        }

        private void CreateLogicInstances()
        {
            // The list is created anew and gets only the child elements. The root panel goes into
            // Panel instead.
            LogicElementList = new List<ILogicElement>();

            TierButtonPanel = new LogicPanel(null, "/TierButtonPanel/TierButtonPanel");
            Panel = TierButtonPanel;

            // The path finds the node inside the prefab, even where it is nested under
            // OffsetGroup. The logic parent is always the root panel, so every element is a direct
            // child of it.
            ScaleGroup = new LogicGameObject(TierButtonPanel, "/TierButtonPanel/OffsetGroup/ScaleGroup");
            LogicElementList.Add(ScaleGroup);
            TierButtonPanel.Children.Add(ScaleGroup);

            Icon = new LogicSimpleTexture(TierButtonPanel, "/TierButtonPanel/OffsetGroup/ScaleGroup/Icon");
            LogicElementList.Add(Icon);
            TierButtonPanel.Children.Add(Icon);

            Frame = new LogicSprite(TierButtonPanel, "/TierButtonPanel/OffsetGroup/ScaleGroup/BackgroundGroup/Frame");
            LogicElementList.Add(Frame);
            TierButtonPanel.Children.Add(Frame);

            Gradient = new LogicSprite(TierButtonPanel, "/TierButtonPanel/OffsetGroup/ScaleGroup/BackgroundGroup/Gradient");
            LogicElementList.Add(Gradient);
            TierButtonPanel.Children.Add(Gradient);

            Button = new LogicButton(TierButtonPanel, "/TierButtonPanel/OffsetGroup/ScaleGroup/Button");
            LogicElementList.Add(Button);
            TierButtonPanel.Children.Add(Button);

            Shadow = new LogicSprite(TierButtonPanel, "/TierButtonPanel/OffsetGroup/Shadow");
            LogicElementList.Add(Shadow);
            TierButtonPanel.Children.Add(Shadow);
        }

        /// <summary>
        /// Chains to the asset-bundle constructor, so all logic elements exist before the animation
        /// repository is created.
        /// </summary>
        public TierButtonPanelLogic(AssetBundle source, IUpdateDispatcher updateDispatcher) : this(source)
        {
            mAnimations = new AnimationRepository(updateDispatcher);
        }

        /// <summary>
        /// Releases the bindings and animations first, then lets the base class dispose the panel.
        /// </summary>
        public override void Dispose()
        {
            mBindings.Dispose();
            mAnimations.Dispose();

            base.Dispose();
        }

        #region IUserInterfaceBase implementation

        protected override void InitializeLogicClass()
        {
            Icon.Transparency = true;
        }

        #endregion

        #region ITierButtonPanel implementation

        public void SetData(ILeagueViewModel viewModel, LeagueTier tier, Action<ILeagueBoardViewModel> showLeagueBoard)
        {
            mTier = tier;
            mViewModel = viewModel;
            mShowLeagueBoard = showLeagueBoard;
            // The tier colour is converted once, and this single value feeds the three colour
            // bindings below.
            Color color = tier.TierColor.ToUnity();
            mBindings.BindOnce(color, Element.Color(Gradient));
            mBindings.BindOnce(color, Element.Color(Frame));
            mBindings.BindOnce(color, Utilities.Button.TextColor(Button));
            // IconPathes.Clipped is passed as an extra argument to the texture binding for the
            // icon path.
            mBindings.BindOnce(tier.TierIconResourcePath, Image.Texture(Icon), IconPathes.Clipped);
            // The name is translated when SetData runs and is bound as a fixed string.
            mBindings.BindOnce(LocalizationManager.Instance.TranslateText(tier.Name), Element.Text(Button));
                        
            mBindings.Click(Button, OnShowTierLeaderboard);

            // Runs only after every binding and the click handler are registered, so all of them
            // start together.
            mBindings.Initialize();
            mAnimations.Initialize();
        }

        #endregion

        private void OnShowTierLeaderboard()
        {
            // The board is looked up again on each click, using the tier and view model kept from
            // SetData.
            mShowLeagueBoard(mViewModel.GetLeagueBoard(mTier));
        }

    }
}
