/*
 * Wraps the rotation join panel loaded from an asset bundle in logic elements, then fills it from
 * a view model and runs its show and hide animations. The constructor builds the element tree at
 * once. SetData later binds the translated texts, the faction icon and the close actions, and sets
 * up the animation chains. Bindings and animations are each created or registered before their
 * Initialize call. Dispose releases the history entry, the animations and the bindings, and skips
 * whichever SetData never created.
 */
using System.Collections.Generic;
using Dalvevio.Unity.Audio;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.LocalizationManagment;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface.RotationJoinPanel;
using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.Client.UserInterface.Utilities;

namespace RENSAREN.Client.UserInterface.RotationJoinPanel
{
    public class RotationJoinPanelLogic: Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI.AParsedUserInterfaceBase, IRotationJoinPanel
    {
        #region Private Attributes

        /// <summary>
        /// Created only in SetData, so it stays null until then; Dispose checks for that.
        /// </summary>
        private RENSAREN.Client.UserInterface.Animations.AnimationRepository mAnimations;
        /// <summary>
        /// Registered with the user input history in SetData and disposed with the panel; null if
        /// SetData never ran.
        /// </summary>
        private RENSAREN.Client.Interfaces.UserInterface.IUserHistoryEntry mHistoryEntry;
        #endregion
        #region Logic
        //-=- LogicElements -=-
        public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicPanel RotationJoinPanel { get; private set; }
    
        public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicGameObject ButtonGroup { get; private set; }
    
        /// <summary>
        /// Its click is wired to the close callback in SetData, so pressing it closes the panel.
        /// </summary>
        public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicButton Button { get; private set; }
    
        /// <summary>
        /// Played last in the show chain, after the panel and bubble tweens.
        /// </summary>
        public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicTweener IntroDecisionTween { get; private set; }
    
        public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicSimpleTexture Background { get; private set; }
    
        public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicSimpleTexture RenderTexture { get; private set; }
    
        public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicSimpleTexture FactionIcon { get; private set; }
    
        public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicSimpleTexture Frame { get; private set; }
    
        public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicLabel Name { get; private set; }
    
        public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicLabel JoinDescription { get; private set; }
    
        public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicTweener IntroBubbleTween { get; private set; }
    
        public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicTweener IntroPanelTween { get; private set; }
    
        public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicTweener OutroPanelTween { get; private set; }
    
        public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicLabel Title { get; private set; }
        #endregion
        /// <summary>
        /// Created with the object and readonly, so Dispose can call it without a null check.
        /// </summary>
        private readonly BindingRepository mBindings = new BindingRepository();
    
        /// <summary>
        /// The base is given the panel's resource path and the bundle. The logic elements are built
        /// right away so every property is set before SetData uses them.
        /// </summary>
        public RotationJoinPanelLogic(UnityEngine.AssetBundle source) : base("UserInterface/MetaUI/Panels/RotationJoinPanel", source)
        {
            CreateLogicInstances();
        }
    
        /// <summary>
        /// Each element goes into both LogicElementList and the root panel's Children, always with
        /// RotationJoinPanel as parent, even where its path is nested deeper. For example, Button
        /// lies under ButtonGroup in the hierarchy but is still parented to the root.
        /// </summary>
        private void CreateLogicInstances()
        {
            // A fresh list is made on each call, so a second call would not add elements twice.
            LogicElementList = new List<Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicElement>();
    
            // The root has no parent and is neither added to LogicElementList nor to its own
            // Children; it is only handed to the base as Panel.
            RotationJoinPanel = new LogicPanel(null, "/RotationJoinPanel/RotationJoinPanel");
            Panel = RotationJoinPanel;
    
            ButtonGroup = new LogicGameObject(RotationJoinPanel, "/RotationJoinPanel/DecisionGroup/ButtonGroup");
            LogicElementList.Add(ButtonGroup);
            RotationJoinPanel.Children.Add(ButtonGroup);
            
            Button = new LogicButton(RotationJoinPanel, "/RotationJoinPanel/DecisionGroup/ButtonGroup/Border/Button");
            LogicElementList.Add(Button);
            RotationJoinPanel.Children.Add(Button);
            
            IntroDecisionTween = new LogicTweener(RotationJoinPanel, "/RotationJoinPanel/IntroDecisionTween");
            LogicElementList.Add(IntroDecisionTween);
            RotationJoinPanel.Children.Add(IntroDecisionTween);
            
            Background = new LogicSimpleTexture(RotationJoinPanel, "/RotationJoinPanel/ContentGroup/Background");
            LogicElementList.Add(Background);
            RotationJoinPanel.Children.Add(Background);
            
            RenderTexture = new LogicSimpleTexture(RotationJoinPanel, "/RotationJoinPanel/ContentGroup/RenderTexture");
            LogicElementList.Add(RenderTexture);
            RotationJoinPanel.Children.Add(RenderTexture);
            
            FactionIcon = new LogicSimpleTexture(RotationJoinPanel, "/RotationJoinPanel/ContentGroup/FactionIcon");
            LogicElementList.Add(FactionIcon);
            RotationJoinPanel.Children.Add(FactionIcon);
            
            Frame = new LogicSimpleTexture(RotationJoinPanel, "/RotationJoinPanel/ContentGroup/FrameGroup/Frame");
            LogicElementList.Add(Frame);
            RotationJoinPanel.Children.Add(Frame);
            
            Name = new LogicLabel(RotationJoinPanel, "/RotationJoinPanel/ContentGroup/NameGroup/Name");
            LogicElementList.Add(Name);
            RotationJoinPanel.Children.Add(Name);
            
            JoinDescription = new LogicLabel(RotationJoinPanel, "/RotationJoinPanel/BubbleGroup/JoinDescription");
            LogicElementList.Add(JoinDescription);
            RotationJoinPanel.Children.Add(JoinDescription);
            
            IntroBubbleTween = new LogicTweener(RotationJoinPanel, "/RotationJoinPanel/IntroBubbleTween");
            LogicElementList.Add(IntroBubbleTween);
            RotationJoinPanel.Children.Add(IntroBubbleTween);
            
            IntroPanelTween = new LogicTweener(RotationJoinPanel, "/RotationJoinPanel/IntroPanelTween");
            LogicElementList.Add(IntroPanelTween);
            RotationJoinPanel.Children.Add(IntroPanelTween);
            
            OutroPanelTween = new LogicTweener(RotationJoinPanel, "/RotationJoinPanel/OutroPanelTween");
            LogicElementList.Add(OutroPanelTween);
            RotationJoinPanel.Children.Add(OutroPanelTween);
            
            Title = new LogicLabel(RotationJoinPanel, "/RotationJoinPanel/TitleGroup/Title");
            LogicElementList.Add(Title);
            RotationJoinPanel.Children.Add(Title);
        }
    
        /// <summary>
        /// Left empty: the element tree is built in the constructor, and data and animations are
        /// set up in SetData.
        /// </summary>
        protected override void InitializeLogicClass()
        {
        }
    
        /// <summary>
        /// Call once, before the panel is shown. The join button and the back input both close the
        /// panel through onCloseCallback.
        /// </summary>
        public void SetData(RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content.IRotationJoinItemViewModel viewModel, System.Action onCloseCallback, RENSAREN.Client.Interfaces.UserInterface.IUIContext uiContext)
        {
            // The repository is built on the UI context's update dispatcher, which is only
            // available here.
            mAnimations = new RENSAREN.Client.UserInterface.Animations.AnimationRepository(uiContext.UpdateDispatcher);

            // The three labels get the translated view model texts; bindings are only registered
            // here and start at the Initialize call further down.
            mBindings.BindOnce(LocalizationManager.Instance.TranslateText(viewModel.WelcomeTitle), Element.Text(Title));
            mBindings.BindOnce(LocalizationManager.Instance.TranslateText(viewModel.WelcomeDescription), Element.Text(JoinDescription));
            mBindings.BindOnce(LocalizationManager.Instance.TranslateText(viewModel.CharacterName), Element.Text(Name));
            // Only one of the two applies; the other gets null and binds nothing.
            ApplyShipBindings(viewModel.ContentViewModel as RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content.IShipContentViewModel);
            ApplyCharacterBindings(viewModel.ContentViewModel as RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content.ICharacterContentViewModel);
            // The same callback serves the button and the history entry below, so both ways of
            // closing run identical code.
            mBindings.Click(Button, onCloseCallback);
            // The second argument is a lambda that always returns true, so this entry adds no
            // condition of its own before the callback runs.
            mHistoryEntry = uiContext.UserInputHistory.CreateEntry(onCloseCallback, () => true, "RotationJoin.Close");

            // Animations are set up before either Initialize call, so both repositories start with
            // everything already registered.
            SetupAnimations();
            mBindings.Initialize();
            mAnimations.Initialize();
        }

        /// <summary>
        /// Receives the result of an as cast, so it is null when the content is not ship content,
        /// and it then returns without binding.
        /// </summary>
        private void ApplyShipBindings(RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content.IShipContentViewModel shipContentViewModel)
        {
            if(shipContentViewModel == null) return;
            
            BindFactionIcon(shipContentViewModel.Faction.Icon);
        }
        
        /// <summary>
        /// Same pattern as the ship variant. If the content matches neither interface, the faction
        /// icon is not bound at all.
        /// </summary>
        private void ApplyCharacterBindings(RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content.ICharacterContentViewModel characterContentViewModel)
        {
            if(characterContentViewModel == null) return;
            
            BindFactionIcon(characterContentViewModel.Faction.Icon);
        }

        /// <summary>
        /// Shared by both content types so the icon is bound the same way, with IconPathes.Button
        /// as the extra argument.
        /// </summary>
        private void BindFactionIcon(string factionIcon)
        {
            mBindings.BindOnce(factionIcon, Image.Texture(FactionIcon), IconPathes.Button);
        }
        
        private void SetupAnimations()
        {
            // The show chain pauses 0.35 s, plays a sound and the panel tween, then does the same
            // for the bubble and for the decision group. That makes three Wait pauses adding up to
            // 0.35 + 0.15 + 0.15 = 0.65 s, on top of the tweens. ShowFinished comes last in the
            // chain.
            mAnimations.OnShow(this)
                .Wait (0.35f)
                .Do (() => SoundManager.PlaySound ("Sound/UI/Show_Dialogue_0001", Dalvevio.Unity.AudioController.AudioChannel.ChannelType.Effects))
                .Tween(IntroPanelTween)
                .Wait (0.15f)
                .Do (() => SoundManager.PlaySound ("Sound/UI/Select_Item_0000", Dalvevio.Unity.AudioController.AudioChannel.ChannelType.Effects))
                .Tween(IntroBubbleTween)
                .Wait (0.15f)
                .Do (() => SoundManager.PlaySound ("Sound/UI/Show_Window_Head_0000", Dalvevio.Unity.AudioController.AudioChannel.ChannelType.Effects))
                .Tween(IntroDecisionTween)
                .Do(ShowFinished);

            // The hide chain has no pauses: it plays a sound, the outro tween, then HideFinished.
            mAnimations.OnHide(this)
                .Do (() => SoundManager.PlaySound ("Sound/UI/Hide_Dialogue_0000", Dalvevio.Unity.AudioController.AudioChannel.ChannelType.Effects))
                .Tween(OutroPanelTween)
                .Do(HideFinished);
        }

        /// <summary>
        /// SetData creates the animations and the history entry, so both may be null if it was
        /// never called. The bindings are always present.
        /// </summary>
        public override void Dispose()
        {
            if (mAnimations != null)
                mAnimations.Dispose();
            if (mHistoryEntry != null)
                mHistoryEntry.Dispose();

            // The panel's own resources are released before base.Dispose runs.
            mBindings.Dispose();
            base.Dispose();
        }
    }
}
