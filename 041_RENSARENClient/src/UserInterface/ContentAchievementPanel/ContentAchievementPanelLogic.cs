/*
 * Builds the logic-side handles for an achievement panel loaded from an asset bundle and binds
 * them to an achievement view model. The constructor creates one logic element per node path under
 * a single root panel, registering each both in LogicElementList and in the panel's children.
 * SetData is called after construction: it stores the UI configuration, registers live and
 * one-time bindings in one shared BindingRepository, then initializes them. Completion state
 * drives whether progress and the cash reward are shown, the icon's saturation, and the
 * background, frame and line colours from the configuration. Dispose releases the bindings before
 * the base teardown.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.Configuration;
using RENSAREN.Client.Interfaces.UserInterface.ContentAchievementPanel;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Progression;
using RENSAREN.Client.UserInterface.Utilities;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld;
using UnityEngine;
using Color = RENSAREN.ServerClientCommons.Interfaces.VisualGameworld.Color;
using ColorExtensions = RENSAREN.Client.UserInterface.Utilities.ColorExtensions;
using Element = RENSAREN.Client.UserInterface.Utilities.Element;
using Image = RENSAREN.Client.UserInterface.Utilities.Image;

namespace RENSAREN.Client.UserInterface.ContentAchievementPanel
{
    public class ContentAchievementPanelLogic : AParsedUserInterfaceBase, IContentAchievementPanel
    {
        /// <summary>
        /// Assigned at the start of SetData, before any binding is registered, so the IsComplete
        /// callback can read the colour settings when the bindings are initialized.
        /// </summary>
        private IUiConfiguration mUiConfig;
        public ILogicPanel ContentAchievementPanel { get; private set; }
        public ILogicGameObject ScaleGroup { get; private set; }
        
        public ILogicSprite Background { get; private set; }
        public ILogicSprite Frame { get; private set; }
        
        public ILogicSprite Line { get; private set; }
        
        public ILogicLabel Text { get; private set; }
        public ILogicLabel Title { get; private set; }
        public ILogicLabel Progress { get; private set; }
        
        public ILogicSimpleTexture Icon { get; private set; }
        
        public ILogicGameObject CashReward { get; private set; }
        
        public ILogicSprite CashIcon { get; private set; }
        public ILogicLabel Cash { get; private set; }
       
        public ILogicSprite CashBackground { get; private set; }
        
        /// <summary>
        /// Collects every binding registered in SetData; Dispose releases them.
        /// </summary>
        private readonly BindingRepository mBindings = new BindingRepository();
        
        


        /// <summary>
        /// The base receives the panel's asset path and the bundle, and the logic elements are
        /// created as soon as the base is constructed.
        /// </summary>
        public ContentAchievementPanelLogic(AssetBundle source) : base("UserInterface/MetaUI/Panels/ContentAchievementPanel", source)
        {
            CreateLogicInstances();
        }

        private void CreateLogicInstances()
        {
            // A fresh list is created on each call; every element except the root panel itself is
            // added to it.
            LogicElementList = new List<ILogicElement>();

            // The root panel has a null parent, and it is used as the parent of every later
            // element even when the path nests deeper. For example, CashIcon's path runs through
            // CashReward/Content, but it is still parented to the panel directly.
            ContentAchievementPanel = new LogicPanel(null, "/ContentAchievementPanel/ContentAchievementPanel");
            Panel = ContentAchievementPanel;
            
            ScaleGroup = new LogicGameObject(ContentAchievementPanel, "/ContentAchievementPanel/ScaleGroup");
            LogicElementList.Add(ScaleGroup);
            ContentAchievementPanel.Children.Add(ScaleGroup);
            
            Background = new LogicSprite(ContentAchievementPanel, "/ContentAchievementPanel/ScaleGroup/BackgroundGroup/Background");
            LogicElementList.Add(Background);
            ContentAchievementPanel.Children.Add(Background);
            
            Frame = new LogicSprite(ContentAchievementPanel, "/ContentAchievementPanel/ScaleGroup/BackgroundGroup/Frame");
            LogicElementList.Add(Frame);
            ContentAchievementPanel.Children.Add(Frame);
            
            Line = new LogicSprite(ContentAchievementPanel, "/ContentAchievementPanel/ScaleGroup/ContentGroup/TextGroup/Line");
            LogicElementList.Add(Line);
            ContentAchievementPanel.Children.Add(Line);

            Text = new LogicLabel(ContentAchievementPanel, "/ContentAchievementPanel/ScaleGroup/ContentGroup/TextGroup/Text");
            LogicElementList.Add(Text);
            ContentAchievementPanel.Children.Add(Text);

            Title = new LogicLabel(ContentAchievementPanel, "/ContentAchievementPanel/ScaleGroup/ContentGroup/TextGroup/Title");
            LogicElementList.Add(Title);
            ContentAchievementPanel.Children.Add(Title);
            
            Progress = new LogicLabel(ContentAchievementPanel, "/ContentAchievementPanel/ScaleGroup/ContentGroup/TextGroup/Progress");
            LogicElementList.Add(Progress);
            ContentAchievementPanel.Children.Add(Progress);
            
            Icon = new LogicSimpleTexture(ContentAchievementPanel, "/ContentAchievementPanel/ScaleGroup/ContentGroup/Icon");
            LogicElementList.Add(Icon);
            ContentAchievementPanel.Children.Add(Icon);
            
            CashReward = new LogicGameObject(ContentAchievementPanel, "/ContentAchievementPanel/ScaleGroup/ContentGroup/CashReward");
            LogicElementList.Add(CashReward);
            ContentAchievementPanel.Children.Add(CashReward);
            
            CashIcon = new LogicSprite(ContentAchievementPanel, "/ContentAchievementPanel/ScaleGroup/ContentGroup/CashReward/Content/CashIcon");
            LogicElementList.Add(CashIcon);
            ContentAchievementPanel.Children.Add(CashIcon);
            
            Cash = new LogicLabel(ContentAchievementPanel, "/ContentAchievementPanel/ScaleGroup/ContentGroup/CashReward/Content/Cash");
            LogicElementList.Add(Cash);
            ContentAchievementPanel.Children.Add(Cash);
            
            CashBackground = new LogicSprite(ContentAchievementPanel, "/ContentAchievementPanel/ScaleGroup/ContentGroup/CashReward/CashBackground");
            LogicElementList.Add(CashBackground);
            ContentAchievementPanel.Children.Add(CashBackground);
        }

        /// <summary>
        /// The bindings are released first, and only then does the base teardown run.
        /// </summary>
        public override void Dispose()
        {
            mBindings.Dispose();
            
            base.Dispose();
        }

        /// <summary>
        /// Left empty because element creation happens in the constructor and data wiring happens
        /// in SetData.
        /// </summary>
        protected override void InitializeLogicClass()
        {
        }

        public void SetData(IAchievementViewModel viewModel, IUiConfiguration uiConfig)
        {
            mUiConfig = uiConfig;
            // The progress string is not shown raw. It is passed as the argument to the
            // "Achievement_Progress" translation, and this is a live binding, so later changes to
            // the string update the label.
            mBindings.Bind(viewModel.ProgressString, Element.Text(Progress), v => Dalvevio.Unity.LocalizationManagment.LocalizationManager.Instance.TranslateText("Achievement_Progress", v));
            // Progress is shown only while the achievement is incomplete.
            mBindings.Bind(viewModel.IsComplete, Element.Visible(Progress), v => !v);
            
            // The presentation data is applied once. The title and description values are used as
            // translation keys rather than displayed text.
            mBindings.BindOnce(viewModel.PresentationData.Icon, Image.Texture(Icon));
            mBindings.BindOnce(viewModel.PresentationData.Title, Element.Text(Title), v => Dalvevio.Unity.LocalizationManagment.LocalizationManager.Instance.TranslateText(v));
            mBindings.BindOnce(viewModel.PresentationData.Description, Element.Text(Text), v => Dalvevio.Unity.LocalizationManagment.LocalizationManager.Instance.TranslateText(v));
            
            // Icon saturation follows completion, and so do the panel colours via the IsComplete
            // method.
            mBindings.Bind(viewModel.IsComplete, Image.SaturationToBool(Icon));
            mBindings.Bind(viewModel.IsComplete, IsComplete);

            // The cash reward is shown only when the reward is positive and the achievement is
            // incomplete. A reward of 50 while incomplete is shown; a reward of 0, or 50 once
            // complete, is hidden.
            mBindings.MultiBind(viewModel.CashReward, viewModel.IsComplete, Element.Visible(CashReward), (int reward, bool complete) => reward > 0 && !complete);
            // The cash text is translated once from CashReward.Value at the time SetData runs.
            // Later reward changes can affect the visibility above but not this label.
            mBindings.BindOnce(Dalvevio.Unity.LocalizationManagment.LocalizationManager.Instance.TranslateText("ContentAchievementPanel_Cash", viewModel.CashReward.Value), Element.Text(Cash));
            
            // Initialize runs only after every binding has been registered.
            mBindings.Initialize();
        }

        /// <summary>
        /// Picks the active or inactive colour pair from the configuration. The line reuses the
        /// frame colour, so it always matches the border.
        /// </summary>
        private void IsComplete(bool isComplete)
        {
            Color bkgColor = isComplete ? mUiConfig.AchievementBackgroundActive : mUiConfig.AchievementBackgroundInactive;
            Color frameColor = isComplete ? mUiConfig.AchievementBorderActive : mUiConfig.AchievementBorderInactive;
            
            Background.Color = bkgColor.ToUnity();
            Frame.Color = frameColor.ToUnity();
            Line.Color = frameColor.ToUnity();
        }
    }
}
