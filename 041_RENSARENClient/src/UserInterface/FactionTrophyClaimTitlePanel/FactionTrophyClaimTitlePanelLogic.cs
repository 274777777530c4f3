/*
 * Creates the logic side of a UI panel whose layout is loaded from an asset bundle, and builds it
 * in the constructor: a root panel holding two tweeners, a sprite and a label. SetData localizes
 * the title and sets up show/hide animations. Each time the claiming flag turns true, the panel
 * plays its outro, recolors the top sprite, then plays its intro again. Dispose releases the
 * animation and binding repositories before the base class.
 */
using System.Collections.Generic;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ContentProvider;
using Dalvevio.Unity.LocalizationManagment;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface.FactionTrophyClaimTitlePanel;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Progression;
using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.Client.UserInterface.Utilities;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Client.Interfaces.UserInterface;


namespace RENSAREN.Client.UserInterface.FactionTrophyClaimTitlePanel
{
    public class FactionTrophyClaimTitlePanelLogic : AParsedUserInterfaceBase, IFactionTrophyClaimTitlePanel 
    {
        private AnimationRepository mAnimations;
        private readonly BindingRepository mBindings = new BindingRepository();

        public FactionTrophyClaimTitlePanelLogic(UnityEngine.AssetBundle source)
            : base(@"UserInterface/MetaUI/Panels/FactionTrophyClaimTitlePanel", source)
        {
            // Elements are built here so every property is set before SetData or the base class
            // reads them.
            CreateLogicInstances();
        }

        private void CreateLogicInstances()
        {
            LogicElementList = new List<ILogicElement>();
            // The root panel has no parent and is also assigned to Panel.
            FactionTrophyClaimTitlePanel = new LogicPanel(null, "/FactionTrophyClaimTitlePanel/FactionTrophyClaimTitlePanel");
            Panel = FactionTrophyClaimTitlePanel;
            IntroTween = new LogicTweener(FactionTrophyClaimTitlePanel, "/FactionTrophyClaimTitlePanel/IntroTween");
            // Each child is registered twice: in the flat LogicElementList and in the root panel's
            // Children.
            LogicElementList.Add(IntroTween);
            FactionTrophyClaimTitlePanel.Children.Add(IntroTween);
            OutroTween = new LogicTweener(FactionTrophyClaimTitlePanel, "/FactionTrophyClaimTitlePanel/OutroTween");
            LogicElementList.Add(OutroTween);
            FactionTrophyClaimTitlePanel.Children.Add(OutroTween);
            TopElement = new LogicSprite(FactionTrophyClaimTitlePanel, "/FactionTrophyClaimTitlePanel/TopElement");
            LogicElementList.Add(TopElement);
            FactionTrophyClaimTitlePanel.Children.Add(TopElement);
            Title = new LogicLabel(FactionTrophyClaimTitlePanel, "/FactionTrophyClaimTitlePanel/Title");
            LogicElementList.Add(Title);
            FactionTrophyClaimTitlePanel.Children.Add(Title);
        }

        #region Disposable
        public override void Dispose()
        {
            // mAnimations exists only after SetData, so Dispose works even if SetData never ran.
            if (mAnimations != null)mAnimations.Dispose();
            mBindings.Dispose();
            base.Dispose();
        }
        #endregion

        protected override void InitializeLogicClass()
        {
        }

        #region IFactionTrophyClaimTitlePanel

        public ILogicPanel FactionTrophyClaimTitlePanel
		{
            get;
            private set; 
        }

        public ILogicTweener IntroTween
		{
            get;
            private set; 
        }

        public ILogicTweener OutroTween
		{
            get;
            private set; 
        }

        public ILogicSprite TopElement
		{
            get;
            private set; 
        }

        public ILogicLabel Title
		{
            get;
            private set; 
        }

        #endregion
        public void SetData(IObservableValue<IAchievementViewModel> nextUnclaimedAchievement, IObservableValue<bool> isClaiming, IUIContext uiContext)
        {
            // The repository is driven by the context's update dispatcher, which times the Wait
            // and Tween steps below.
            mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);
            Title.Text = LocalizationManager.Instance.TranslateText("FactionTrophyClaimTitlePanel_Title");
            mAnimations.BindBasicShowHideAnimation("Sound/UI/Show_Window_Head_0000", "Sound/UI/Hide_Window_Head_0000", IntroTween, OutroTween, this);
            // When isClaiming becomes true, this waits 0.25 s and plays the outro. It then sets
            // TopElement to the faction colour of the next unclaimed achievement, or white
            // (255,255,255) if there is none, waits another 0.25 s and plays the intro. The colour
            // therefore changes while the header is hidden.
            mAnimations.TriggerOn(isClaiming, c => c).Wait(0.25f).Tween(OutroTween).Do(() => TopElement.Color = nextUnclaimedAchievement.Value != null ?  nextUnclaimedAchievement.Value.AchievementData.Faction.FactionColor.ToUnity() : new RENSAREN.ServerClientCommons.Interfaces.VisualGameworld.Color(255,255,255).ToUnity()).Wait(0.25f).Tween(IntroTween);
            // Both repositories are initialized only after all triggers and animations have been
            // registered.
            mBindings.Initialize();
            mAnimations.Initialize();
            
        }

    }
}
