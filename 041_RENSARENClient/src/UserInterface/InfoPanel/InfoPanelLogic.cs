using System.Collections.Generic;

using Dalvevio.Unity.Audio;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;

using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.Client.UserInterface.Utilities;

using UnityEngine;

namespace RENSAREN.Client.UserInterface.InfoPanel {
    /// <summary>
    /// Logic layer for the info panel prefab. Each property wraps one element found by its path
    /// inside the panel. Data and animations are attached later in SetData.
    /// </summary>
    public class InfoPanelLogic : AParsedUserInterfaceBase, Interfaces.UserInterface.InfoPanel.IInfoPanel {
        private Interfaces.ViewModels.MetaUI.Content.IContentViewModel mContent;

        /// <summary>
        /// Gets the info panel.
        /// </summary>
        /// <value>The info panel.</value>
        public ILogicPanel InfoPanel { get; private set; }

        /// <summary>
        /// Gets the intro left tween.
        /// </summary>
        /// <value>The intro left tween.</value>
        public ILogicTweener IntroLeftTween { get; private set; }

        /// <summary>
        /// Gets the outro left tween.
        /// </summary>
        /// <value>The outro left tween.</value>
        public ILogicTweener OutroLeftTween { get; private set; }

        /// <summary>
        /// Gets the intro right tween.
        /// </summary>
        /// <value>The intro right tween.</value>
        public ILogicTweener IntroRightTween { get; private set; }

        /// <summary>
        /// Gets the outro right tween.
        /// </summary>
        /// <value>The outro right tween.</value>
        public ILogicTweener OutroRightTween { get; private set; }

        /// <summary>
        /// Gets the achievement lock group.
        /// </summary>
        /// <value>The achievement lock group.</value>
        public ILogicGameObject AchievementLockGroup { get; private set; }

        /// <summary>
        /// Gets the achievement lock icon.
        /// </summary>
        /// <value>The achievement lock icon.</value>
        public ILogicSimpleTexture AchievementLockIcon { get; private set; }

        /// <summary>
        /// Gets the achievement lock description.
        /// </summary>
        /// <value>The achievement lock description.</value>
        public ILogicLabel AchievementLockDescription { get; private set; }

        /// <summary>
        /// Gets the achievement lock text.
        /// </summary>
        /// <value>The achievement lock text.</value>
        public ILogicLabel AchievementLockText { get; private set; }

        /// <summary>
        /// Gets the badge group.
        /// </summary>
        /// <value>The badge group.</value>
        public ILogicGameObject BadgeGroup { get; private set; }

        /// <summary>
        /// Gets the badge label.
        /// </summary>
        /// <value>The badge label.</value>
        public ILogicLabel BadgeLabel { get; private set; }

        /// <summary>
        /// Gets the badge icon.
        /// </summary>
        /// <value>The badge icon.</value>
        public ILogicSimpleTexture BadgeIcon { get; private set; }

        /// <summary>
        /// Gets the buttonHC anchor.
        /// </summary>
        /// <value>The buttonHC anchor.</value>
        public ILogicGameObject ButtonHCAnchor { get; private set; }

        /// <summary>
        /// Gets the HC group.
        /// </summary>
        /// <value>The HC group.</value>
        public ILogicGameObject HCGroup { get; private set; }

        /// <summary>
        /// Gets the old priceHC group.
        /// </summary>
        /// <value>The old priceHC group.</value>
        public ILogicGameObject OldPriceHCGroup { get; private set; }

        /// <summary>
        /// Gets the old priceHC label.
        /// </summary>
        /// <value>The old priceHC label.</value>
        public ILogicLabel OldPriceHCLabel { get; private set; }

        /// <summary>
        /// Gets the old priceHC strike through.
        /// </summary>
        /// <value>The old priceHC strike through.</value>
        public ILogicSprite OldPriceHCStrikeThrough { get; private set; }

        /// <summary>
        /// Gets the old priceHC frame.
        /// </summary>
        /// <value>The old priceHC frame.</value>
        public ILogicSprite OldPriceHCFrame { get; private set; }

        /// <summary>
        /// Gets the old priceHC background.
        /// </summary>
        /// <value>The old priceHC background.</value>
        public ILogicSprite OldPriceHCBackground { get; private set; }

        /// <summary>
        /// Gets the new priceHC group.
        /// </summary>
        /// <value>The new priceHC group.</value>
        public ILogicGameObject NewPriceHCGroup { get; private set; }

        /// <summary>
        /// Gets the new priceHC icon.
        /// </summary>
        /// <value>The new priceHC icon.</value>
        public ILogicSprite NewPriceHCIcon { get; private set; }

        /// <summary>
        /// Gets the new priceHC label.
        /// </summary>
        /// <value>The new priceHC label.</value>
        public ILogicLabel NewPriceHCLabel { get; private set; }

        /// <summary>
        /// Gets the new priceHC frame.
        /// </summary>
        /// <value>The new priceHC frame.</value>
        public ILogicSprite NewPriceHCFrame { get; private set; }

        /// <summary>
        /// Gets the new priceHC background.
        /// </summary>
        /// <value>The new priceHC background.</value>
        public ILogicSprite NewPriceHCBackground { get; private set; }

        /// <summary>
        /// Gets the buttonSC anchor.
        /// </summary>
        /// <value>The buttonSC anchor.</value>
        public ILogicGameObject ButtonSCAnchor { get; private set; }

        /// <summary>
        /// Gets the SC group.
        /// </summary>
        /// <value>The SC group.</value>
        public ILogicGameObject SCGroup { get; private set; }

        /// <summary>
        /// Gets the old priceSC group.
        /// </summary>
        /// <value>The old priceSC group.</value>
        public ILogicGameObject OldPriceSCGroup { get; private set; }

        /// <summary>
        /// Gets the old priceSC label.
        /// </summary>
        /// <value>The old priceSC label.</value>
        public ILogicLabel OldPriceSCLabel { get; private set; }

        /// <summary>
        /// Gets the old priceSC strike through.
        /// </summary>
        /// <value>The old priceSC strike through.</value>
        public ILogicSprite OldPriceSCStrikeThrough { get; private set; }

        /// <summary>
        /// Gets the old priceSC frame.
        /// </summary>
        /// <value>The old priceSC frame.</value>
        public ILogicSprite OldPriceSCFrame { get; private set; }

        /// <summary>
        /// Gets the old priceSC background.
        /// </summary>
        /// <value>The old priceSC background.</value>
        public ILogicSprite OldPriceSCBackground { get; private set; }

        /// <summary>
        /// Gets the new priceSC group.
        /// </summary>
        /// <value>The new priceSC group.</value>
        public ILogicGameObject NewPriceSCGroup { get; private set; }

        /// <summary>
        /// Gets the new priceSC icon.
        /// </summary>
        /// <value>The new priceSC icon.</value>
        public ILogicSprite NewPriceSCIcon { get; private set; }

        /// <summary>
        /// Gets the new priceSC label.
        /// </summary>
        /// <value>The new priceSC label.</value>
        public ILogicLabel NewPriceSCLabel { get; private set; }

        /// <summary>
        /// Gets the new priceSC frame.
        /// </summary>
        /// <value>The new priceSC frame.</value>
        public ILogicSprite NewPriceSCFrame { get; private set; }

        /// <summary>
        /// Gets the new priceSC background.
        /// </summary>
        /// <value>The new priceSC background.</value>
        public ILogicSprite NewPriceSCBackground { get; private set; }

        /// <summary>
        /// Gets the owned.
        /// </summary>
        /// <value>The owned.</value>
        public ILogicGameObject Owned { get; private set; }

        /// <summary>
        /// Gets the count group.
        /// </summary>
        /// <value>The count group.</value>
        public ILogicGameObject CountGroup { get; private set; }

        /// <summary>
        /// Gets the count.
        /// </summary>
        /// <value>The count.</value>
        public ILogicLabel Count { get; private set; }

        /// <summary>
        /// Gets the count icon.
        /// </summary>
        /// <value>The count icon.</value>
        public ILogicSprite CountIcon { get; private set; }

        /// <summary>
        /// Gets the icon.
        /// </summary>
        /// <value>The icon.</value>
        public ILogicSimpleTexture Icon { get; private set; }

        /// <summary>
        /// Gets the trial group.
        /// </summary>
        /// <value>The trial group.</value>
        public ILogicGameObject TrialGroup { get; private set; }

        /// <summary>
        /// Gets the trial background.
        /// </summary>
        /// <value>The trial background.</value>
        public ILogicSprite TrialBackground { get; private set; }

        /// <summary>
        /// Gets the tabAnchor02.
        /// </summary>
        /// <value>The tabAnchor02.</value>
        public ILogicGameObject TabAnchor02 { get; private set; }

        /// <summary>
        /// Gets the tabAnchor04.
        /// </summary>
        /// <value>The tabAnchor04.</value>
        public ILogicGameObject TabAnchor04 { get; private set; }

        /// <summary>
        /// Gets the tabAnchor01.
        /// </summary>
        /// <value>The tabAnchor01.</value>
        public ILogicGameObject TabAnchor01 { get; private set; }

        /// <summary>
        /// Gets the tabAnchor03.
        /// </summary>
        /// <value>The tabAnchor03.</value>
        public ILogicGameObject TabAnchor03 { get; private set; }

        private AnimationRepository mAnimations;

        private readonly BindingRepository mBindings = new BindingRepository();

        /// <summary>
        /// The path names the prefab inside the given asset bundle. All logic wrappers are created
        /// here, before any data is set.
        /// </summary>
        public InfoPanelLogic(AssetBundle source) : base("UserInterface/MetaUI/Panels/InfoPanel", source) {
            CreateLogicInstances();
        }

        private void CreateLogicInstances() {
            // A fresh list is created for each instance, so the element wrappers are never shared
            // between panels.
            LogicElementList = new List<ILogicElement>();

            // /InfoPanel/InfoPanel
            InfoPanel = new LogicPanel(null, "/InfoPanel/InfoPanel");
            // The base class works through Panel, so the root panel must be assigned before any
            // child is created.
            Panel = InfoPanel;

            // /InfoPanel/IntroLeftTween
            IntroLeftTween = new LogicTweener(InfoPanel, "/InfoPanel/IntroLeftTween");
            // Each element is added both to LogicElementList and to the root's Children. Every
            // element is parented to InfoPanel directly, even when its path is nested deeper, so
            // the logic tree stays flat.
            LogicElementList.Add(IntroLeftTween);
            InfoPanel.Children.Add(IntroLeftTween);

            // /InfoPanel/OutroLeftTween
            OutroLeftTween = new LogicTweener(InfoPanel, "/InfoPanel/OutroLeftTween");
            LogicElementList.Add(OutroLeftTween);
            InfoPanel.Children.Add(OutroLeftTween);

            // /InfoPanel/IntroRightTween
            IntroRightTween = new LogicTweener(InfoPanel, "/InfoPanel/IntroRightTween");
            LogicElementList.Add(IntroRightTween);
            InfoPanel.Children.Add(IntroRightTween);

            // /InfoPanel/OutroRightTween
            OutroRightTween = new LogicTweener(InfoPanel, "/InfoPanel/OutroRightTween");
            LogicElementList.Add(OutroRightTween);
            InfoPanel.Children.Add(OutroRightTween);

            // /InfoPanel/LeftGroup/AchievementLockGroup
            AchievementLockGroup = new LogicGameObject(InfoPanel, "/InfoPanel/LeftGroup/AchievementLockGroup");
            LogicElementList.Add(AchievementLockGroup);
            InfoPanel.Children.Add(AchievementLockGroup);

            // /InfoPanel/LeftGroup/AchievementLockGroup/AchievementLockIcon
            AchievementLockIcon = new LogicSimpleTexture(InfoPanel, "/InfoPanel/LeftGroup/AchievementLockGroup/AchievementLockIcon");
            LogicElementList.Add(AchievementLockIcon);
            InfoPanel.Children.Add(AchievementLockIcon);

            // /InfoPanel/LeftGroup/AchievementLockGroup/ContentGroup/AchievementLockDescription
            AchievementLockDescription = new LogicLabel(InfoPanel, "/InfoPanel/LeftGroup/AchievementLockGroup/ContentGroup/AchievementLockDescription");
            LogicElementList.Add(AchievementLockDescription);
            InfoPanel.Children.Add(AchievementLockDescription);

            // /InfoPanel/LeftGroup/AchievementLockGroup/ContentGroup/AchievementLockText
            AchievementLockText = new LogicLabel(InfoPanel, "/InfoPanel/LeftGroup/AchievementLockGroup/ContentGroup/AchievementLockText");
            LogicElementList.Add(AchievementLockText);
            InfoPanel.Children.Add(AchievementLockText);

            // /InfoPanel/LeftGroup/BadgeGroup
            BadgeGroup = new LogicGameObject(InfoPanel, "/InfoPanel/LeftGroup/BadgeGroup");
            LogicElementList.Add(BadgeGroup);
            InfoPanel.Children.Add(BadgeGroup);

            // /InfoPanel/LeftGroup/BadgeGroup/BadgeLabel
            BadgeLabel = new LogicLabel(InfoPanel, "/InfoPanel/LeftGroup/BadgeGroup/BadgeLabel");
            LogicElementList.Add(BadgeLabel);
            InfoPanel.Children.Add(BadgeLabel);

            // /InfoPanel/LeftGroup/BadgeGroup/BadgeIcon
            BadgeIcon = new LogicSimpleTexture(InfoPanel, "/InfoPanel/LeftGroup/BadgeGroup/BadgeIcon");
            LogicElementList.Add(BadgeIcon);
            InfoPanel.Children.Add(BadgeIcon);

            // /InfoPanel/LeftGroup/ButtonHCGroup/ButtonHCAnchor
            ButtonHCAnchor = new LogicGameObject(InfoPanel, "/InfoPanel/LeftGroup/ButtonHCGroup/ButtonHCAnchor");
            LogicElementList.Add(ButtonHCAnchor);
            InfoPanel.Children.Add(ButtonHCAnchor);

            // /InfoPanel/LeftGroup/ButtonHCGroup/HCGroup
            HCGroup = new LogicGameObject(InfoPanel, "/InfoPanel/LeftGroup/ButtonHCGroup/HCGroup");
            LogicElementList.Add(HCGroup);
            InfoPanel.Children.Add(HCGroup);

            // /InfoPanel/LeftGroup/ButtonHCGroup/HCGroup/OldPriceHCGroup
            OldPriceHCGroup = new LogicGameObject(InfoPanel, "/InfoPanel/LeftGroup/ButtonHCGroup/HCGroup/OldPriceHCGroup");
            LogicElementList.Add(OldPriceHCGroup);
            InfoPanel.Children.Add(OldPriceHCGroup);

            // /InfoPanel/LeftGroup/ButtonHCGroup/HCGroup/OldPriceHCGroup/OldPriceHCLabel
            OldPriceHCLabel = new LogicLabel(InfoPanel, "/InfoPanel/LeftGroup/ButtonHCGroup/HCGroup/OldPriceHCGroup/OldPriceHCLabel");
            LogicElementList.Add(OldPriceHCLabel);
            InfoPanel.Children.Add(OldPriceHCLabel);

            // /InfoPanel/LeftGroup/ButtonHCGroup/HCGroup/OldPriceHCGroup/OldPriceHCStrikeThrough
            OldPriceHCStrikeThrough = new LogicSprite(InfoPanel, "/InfoPanel/LeftGroup/ButtonHCGroup/HCGroup/OldPriceHCGroup/OldPriceHCStrikeThrough");
            LogicElementList.Add(OldPriceHCStrikeThrough);
            InfoPanel.Children.Add(OldPriceHCStrikeThrough);

            // /InfoPanel/LeftGroup/ButtonHCGroup/HCGroup/OldPriceHCGroup/OldPriceHCFrame
            OldPriceHCFrame = new LogicSprite(InfoPanel, "/InfoPanel/LeftGroup/ButtonHCGroup/HCGroup/OldPriceHCGroup/OldPriceHCFrame");
            LogicElementList.Add(OldPriceHCFrame);
            InfoPanel.Children.Add(OldPriceHCFrame);

            // /InfoPanel/LeftGroup/ButtonHCGroup/HCGroup/OldPriceHCGroup/OldPriceHCBackground
            OldPriceHCBackground = new LogicSprite(InfoPanel, "/InfoPanel/LeftGroup/ButtonHCGroup/HCGroup/OldPriceHCGroup/OldPriceHCBackground");
            LogicElementList.Add(OldPriceHCBackground);
            InfoPanel.Children.Add(OldPriceHCBackground);

            // /InfoPanel/LeftGroup/ButtonHCGroup/HCGroup/NewPriceHCGroup
            NewPriceHCGroup = new LogicGameObject(InfoPanel, "/InfoPanel/LeftGroup/ButtonHCGroup/HCGroup/NewPriceHCGroup");
            LogicElementList.Add(NewPriceHCGroup);
            InfoPanel.Children.Add(NewPriceHCGroup);

            // /InfoPanel/LeftGroup/ButtonHCGroup/HCGroup/NewPriceHCGroup/Content/NewPriceHCIcon
            NewPriceHCIcon = new LogicSprite(InfoPanel, "/InfoPanel/LeftGroup/ButtonHCGroup/HCGroup/NewPriceHCGroup/Content/NewPriceHCIcon");
            LogicElementList.Add(NewPriceHCIcon);
            InfoPanel.Children.Add(NewPriceHCIcon);

            // /InfoPanel/LeftGroup/ButtonHCGroup/HCGroup/NewPriceHCGroup/Content/NewPriceHCLabel
            NewPriceHCLabel = new LogicLabel(InfoPanel, "/InfoPanel/LeftGroup/ButtonHCGroup/HCGroup/NewPriceHCGroup/Content/NewPriceHCLabel");
            LogicElementList.Add(NewPriceHCLabel);
            InfoPanel.Children.Add(NewPriceHCLabel);

            // /InfoPanel/LeftGroup/ButtonHCGroup/HCGroup/NewPriceHCGroup/NewPriceHCFrame
            NewPriceHCFrame = new LogicSprite(InfoPanel, "/InfoPanel/LeftGroup/ButtonHCGroup/HCGroup/NewPriceHCGroup/NewPriceHCFrame");
            LogicElementList.Add(NewPriceHCFrame);
            InfoPanel.Children.Add(NewPriceHCFrame);

            // /InfoPanel/LeftGroup/ButtonHCGroup/HCGroup/NewPriceHCGroup/NewPriceHCBackground
            NewPriceHCBackground = new LogicSprite(InfoPanel, "/InfoPanel/LeftGroup/ButtonHCGroup/HCGroup/NewPriceHCGroup/NewPriceHCBackground");
            LogicElementList.Add(NewPriceHCBackground);
            InfoPanel.Children.Add(NewPriceHCBackground);

            // /InfoPanel/LeftGroup/ButtonSCGroup/ButtonSCAnchor
            ButtonSCAnchor = new LogicGameObject(InfoPanel, "/InfoPanel/LeftGroup/ButtonSCGroup/ButtonSCAnchor");
            LogicElementList.Add(ButtonSCAnchor);
            InfoPanel.Children.Add(ButtonSCAnchor);

            // /InfoPanel/LeftGroup/ButtonSCGroup/SCGroup
            SCGroup = new LogicGameObject(InfoPanel, "/InfoPanel/LeftGroup/ButtonSCGroup/SCGroup");
            LogicElementList.Add(SCGroup);
            InfoPanel.Children.Add(SCGroup);

            // /InfoPanel/LeftGroup/ButtonSCGroup/SCGroup/OldPriceSCGroup
            OldPriceSCGroup = new LogicGameObject(InfoPanel, "/InfoPanel/LeftGroup/ButtonSCGroup/SCGroup/OldPriceSCGroup");
            LogicElementList.Add(OldPriceSCGroup);
            InfoPanel.Children.Add(OldPriceSCGroup);

            // /InfoPanel/LeftGroup/ButtonSCGroup/SCGroup/OldPriceSCGroup/OldPriceSCLabel
            OldPriceSCLabel = new LogicLabel(InfoPanel, "/InfoPanel/LeftGroup/ButtonSCGroup/SCGroup/OldPriceSCGroup/OldPriceSCLabel");
            LogicElementList.Add(OldPriceSCLabel);
            InfoPanel.Children.Add(OldPriceSCLabel);

            // /InfoPanel/LeftGroup/ButtonSCGroup/SCGroup/OldPriceSCGroup/OldPriceSCStrikeThrough
            OldPriceSCStrikeThrough = new LogicSprite(InfoPanel, "/InfoPanel/LeftGroup/ButtonSCGroup/SCGroup/OldPriceSCGroup/OldPriceSCStrikeThrough");
            LogicElementList.Add(OldPriceSCStrikeThrough);
            InfoPanel.Children.Add(OldPriceSCStrikeThrough);

            // /InfoPanel/LeftGroup/ButtonSCGroup/SCGroup/OldPriceSCGroup/OldPriceSCFrame
            OldPriceSCFrame = new LogicSprite(InfoPanel, "/InfoPanel/LeftGroup/ButtonSCGroup/SCGroup/OldPriceSCGroup/OldPriceSCFrame");
            LogicElementList.Add(OldPriceSCFrame);
            InfoPanel.Children.Add(OldPriceSCFrame);

            // /InfoPanel/LeftGroup/ButtonSCGroup/SCGroup/OldPriceSCGroup/OldPriceSCBackground
            OldPriceSCBackground = new LogicSprite(InfoPanel, "/InfoPanel/LeftGroup/ButtonSCGroup/SCGroup/OldPriceSCGroup/OldPriceSCBackground");
            LogicElementList.Add(OldPriceSCBackground);
            InfoPanel.Children.Add(OldPriceSCBackground);

            // /InfoPanel/LeftGroup/ButtonSCGroup/SCGroup/NewPriceSCGroup
            NewPriceSCGroup = new LogicGameObject(InfoPanel, "/InfoPanel/LeftGroup/ButtonSCGroup/SCGroup/NewPriceSCGroup");
            LogicElementList.Add(NewPriceSCGroup);
            InfoPanel.Children.Add(NewPriceSCGroup);

            // /InfoPanel/LeftGroup/ButtonSCGroup/SCGroup/NewPriceSCGroup/Content/NewPriceSCIcon
            NewPriceSCIcon = new LogicSprite(InfoPanel, "/InfoPanel/LeftGroup/ButtonSCGroup/SCGroup/NewPriceSCGroup/Content/NewPriceSCIcon");
            LogicElementList.Add(NewPriceSCIcon);
            InfoPanel.Children.Add(NewPriceSCIcon);

            // /InfoPanel/LeftGroup/ButtonSCGroup/SCGroup/NewPriceSCGroup/Content/NewPriceSCLabel
            NewPriceSCLabel = new LogicLabel(InfoPanel, "/InfoPanel/LeftGroup/ButtonSCGroup/SCGroup/NewPriceSCGroup/Content/NewPriceSCLabel");
            LogicElementList.Add(NewPriceSCLabel);
            InfoPanel.Children.Add(NewPriceSCLabel);

            // /InfoPanel/LeftGroup/ButtonSCGroup/SCGroup/NewPriceSCGroup/NewPriceSCFrame
            NewPriceSCFrame = new LogicSprite(InfoPanel, "/InfoPanel/LeftGroup/ButtonSCGroup/SCGroup/NewPriceSCGroup/NewPriceSCFrame");
            LogicElementList.Add(NewPriceSCFrame);
            InfoPanel.Children.Add(NewPriceSCFrame);

            // /InfoPanel/LeftGroup/ButtonSCGroup/SCGroup/NewPriceSCGroup/NewPriceSCBackground
            NewPriceSCBackground = new LogicSprite(InfoPanel, "/InfoPanel/LeftGroup/ButtonSCGroup/SCGroup/NewPriceSCGroup/NewPriceSCBackground");
            LogicElementList.Add(NewPriceSCBackground);
            InfoPanel.Children.Add(NewPriceSCBackground);

            // /InfoPanel/LeftGroup/ContentGroup/Owned
            Owned = new LogicGameObject(InfoPanel, "/InfoPanel/LeftGroup/ContentGroup/Owned");
            LogicElementList.Add(Owned);
            InfoPanel.Children.Add(Owned);

            // /InfoPanel/LeftGroup/CountGroup
            CountGroup = new LogicGameObject(InfoPanel, "/InfoPanel/LeftGroup/CountGroup");
            LogicElementList.Add(CountGroup);
            InfoPanel.Children.Add(CountGroup);

            // /InfoPanel/LeftGroup/CountGroup/Count
            Count = new LogicLabel(InfoPanel, "/InfoPanel/LeftGroup/CountGroup/Count");
            LogicElementList.Add(Count);
            InfoPanel.Children.Add(Count);

            // /InfoPanel/LeftGroup/CountGroup/CountIcon
            CountIcon = new LogicSprite(InfoPanel, "/InfoPanel/LeftGroup/CountGroup/CountIcon");
            LogicElementList.Add(CountIcon);
            InfoPanel.Children.Add(CountIcon);

            // /InfoPanel/LeftGroup/Icon
            Icon = new LogicSimpleTexture(InfoPanel, "/InfoPanel/LeftGroup/Icon");
            LogicElementList.Add(Icon);
            InfoPanel.Children.Add(Icon);

            // /InfoPanel/LeftGroup/TrialGroup
            TrialGroup = new LogicGameObject(InfoPanel, "/InfoPanel/LeftGroup/TrialGroup");
            LogicElementList.Add(TrialGroup);
            InfoPanel.Children.Add(TrialGroup);

            // /InfoPanel/LeftGroup/TrialGroup/TrialBackground
            TrialBackground = new LogicSprite(InfoPanel, "/InfoPanel/LeftGroup/TrialGroup/TrialBackground");
            LogicElementList.Add(TrialBackground);
            InfoPanel.Children.Add(TrialBackground);

            // /InfoPanel/RightGroup/TabsGroup/TabAnchor02
            TabAnchor02 = new LogicGameObject(InfoPanel, "/InfoPanel/RightGroup/TabsGroup/TabAnchor02");
            LogicElementList.Add(TabAnchor02);
            InfoPanel.Children.Add(TabAnchor02);

            // /InfoPanel/RightGroup/TabsGroup/TabAnchor04
            TabAnchor04 = new LogicGameObject(InfoPanel, "/InfoPanel/RightGroup/TabsGroup/TabAnchor04");
            LogicElementList.Add(TabAnchor04);
            InfoPanel.Children.Add(TabAnchor04);

            // /InfoPanel/RightGroup/TabsGroup/TabAnchor01
            TabAnchor01 = new LogicGameObject(InfoPanel, "/InfoPanel/RightGroup/TabsGroup/TabAnchor01");
            LogicElementList.Add(TabAnchor01);
            InfoPanel.Children.Add(TabAnchor01);

            // /InfoPanel/RightGroup/TabsGroup/TabAnchor03
            TabAnchor03 = new LogicGameObject(InfoPanel, "/InfoPanel/RightGroup/TabsGroup/TabAnchor03");
            LogicElementList.Add(TabAnchor03);
            InfoPanel.Children.Add(TabAnchor03);
        }

        /// <summary>
        /// Animations and bindings are disposed before the base class, so they release their hold
        /// on the elements while those elements still exist.
        /// </summary>
        public override void Dispose() {
            // mAnimations exists only after SetData has run, so a panel disposed before it
            // received data skips this step. mBindings is created with the object and needs no
            // check.
            if (mAnimations != null) mAnimations.Dispose();
            mBindings.Dispose();

            // The base is disposed last, after everything that refers to the panel's elements.
            base.Dispose();
        }

        /// <summary>
        /// Initializes the logic class.
        /// </summary>
        protected override void InitializeLogicClass() {
            // Default state before any data arrives: the count, achievement lock, both price
            // groups and the trial group all start disabled. The bindings registered in SetData
            // enable them later as needed.
            CountGroup.IsEnabled = false;
            AchievementLockGroup.IsEnabled = false;
            SCGroup.IsEnabled = false;
            HCGroup.IsEnabled = false;
            TrialGroup.IsEnabled = false;
        }

        /// <summary>
        /// Expects a non-null content and uiContext, because both are dereferenced right away.
        /// draggablePanel is not used in this method.
        /// </summary>
        public void SetData(Interfaces.ViewModels.MetaUI.Content.IContentViewModel content, ILogicDraggablePanel draggablePanel, Interfaces.UserInterface.IUIContext uiContext) {
            // A new animation repository is created on every call to SetData, using the context's
            // update dispatcher. Until SetData runs, mAnimations is null, which is why Dispose
            // checks it before disposing.
            mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);

            mContent = content;

            // Owned is enabled directly from IsOwned, with no dependency on ShopData, so it works
            // for content that has no shop data.
            mBindings.Bind(content.IsOwned, Element.Enabled(Owned));
            // The trial marker is bound through visibility, while the other groups are bound
            // through their enabled state.
            mBindings.Bind(content.IsTrial, Element.Visible(TrialGroup));
            // When ShopData is null, no enable binding is registered for SCGroup or HCGroup. They
            // then keep the disabled state set in InitializeLogicClass, and the icon saturation is
            // not bound either.
            if (content.ShopData != null) {
                // The soft currency price group is enabled only when the requirements are
                // fulfilled and the item is not owned. Example: owned = false and fulFilled = true
                // enables the group; owned = true hides it even if the requirements are met.
                mBindings.MultiBind(content.IsOwned, content.ShopData.RequirementsFullfilled, Element.Enabled(SCGroup), (owned, fulFilled) => {
                    // ShopData is checked again here because the lambda runs whenever either
                    // source changes, long after the outer null check.
                    return fulFilled && !owned && content.ShopData != null;
                });
                // Same rule as the soft currency group, so both price groups always appear and
                // disappear together.
                mBindings.MultiBind(content.IsOwned, content.ShopData.RequirementsFullfilled, Element.Enabled(HCGroup), (owned, fulFilled) => {
                    return fulFilled && !owned && content.ShopData != null;
                });

                // The icon saturation flag is true whenever the item is owned, regardless of
                // requirements. Otherwise it follows RequirementsFullfilled. Example: owned =
                // false and fulFilled = false gives false.
                mBindings.MultiBind(content.IsOwned, content.ShopData.RequirementsFullfilled, Image.SaturationToBool(Icon), (owned, fulFilled) => {
                    if (owned) {
                        return true;
                    }
                    return fulFilled;
                });
            }

            // The lock icon, text, description and group are passed together so that one binding
            // drives the whole achievement lock block. The group starts disabled from
            // InitializeLogicClass.
            mBindings.BindAchievementInfoExtended(content, AchievementLockIcon, AchievementLockText, AchievementLockDescription, AchievementLockGroup);
            // The soft and hard currency bindings receive the same BadgeIcon and BadgeLabel, so
            // both bindings feed one badge. mContent.ShopData is passed here without the null
            // check used above.
            mBindings.BindSoftCurrencyShopInfo(mContent.ShopData, SCGroup, NewPriceSCLabel, NewPriceSCBackground, NewPriceSCFrame, NewPriceSCIcon, OldPriceSCGroup, OldPriceSCLabel, BadgeIcon, BadgeLabel, content.IsOwned, uiContext.Config);
            // Hard currency counterpart of the call above. It takes the same IsOwned source and
            // config, so its price group follows the same ownership state.
            mBindings.BindHardCurrencyShopInfo(mContent.ShopData, HCGroup, NewPriceHCLabel, NewPriceHCBackground, NewPriceHCFrame, NewPriceHCIcon, OldPriceHCGroup, OldPriceHCLabel, BadgeIcon, BadgeLabel, content.IsOwned, uiContext.Config);

            // Show sequence: the sound starts first, then the left and right intro tweens run in
            // parallel, and ShowFinished is called only after both tweens have finished. Moving
            // ShowFinished into the parallel step would signal completion before the slide-in
            // ends.
            mAnimations.OnShow(this)
                       .Do(() => SoundManager.PlaySound("Sound/UI/Show_Dialogue_0001", Dalvevio.Unity.AudioController.AudioChannel.ChannelType.Effects))
                       .Parallel(c => c.Tween(IntroLeftTween), c => c.Tween(IntroRightTween))
                       .Do(ShowFinished);

            // Hide sequence mirrors the show sequence. HideFinished runs only after both outro
            // tweens have finished.
            mAnimations.OnHide(this)
                       .Do(() => SoundManager.PlaySound("Sound/UI/Hide_Dialogue_0000", Dalvevio.Unity.AudioController.AudioChannel.ChannelType.Effects))
                       .Parallel(c => c.Tween(OutroLeftTween), c => c.Tween(OutroRightTween))
                       .Do(HideFinished);

            DoSpecializedBindings(content, mBindings);

            // Bindings are initialized only after every Bind, MultiBind and BindOnce call above
            // has registered, including the specialized bindings. Registering a binding after this
            // point would leave it out of the initialization pass.
            mBindings.Initialize();

            // Animations are initialized last, after both the show and hide sequences are declared
            // and the bindings are live.
            mAnimations.Initialize();
        }

        /// <summary>
        /// Applies bindings that depend on the concrete view model type rather than on changing
        /// values.
        /// </summary>
        private void DoSpecializedBindings(Interfaces.ViewModels.MetaUI.Content.IContentViewModel content, BindingRepository bindings) {
            var shellContent = content as Interfaces.ViewModels.MetaUI.Content.IShellContentViewModel;
            // The count is shown only for shell content. Any other content view model, including
            // one that is not a shell, leaves CountGroup disabled.
            var showCount = shellContent != null;
            // BindOnce fits here because the type of the content does not change after SetData, so
            // the value never needs to be re-evaluated.
            bindings.BindOnce(showCount, Element.Enabled(CountGroup));
        }
    }
}
