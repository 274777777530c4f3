/*
 * Wraps the coupon claim title panel for logic code. The constructor passes a resource path and
 * the asset bundle to the base class, then creates a root panel plus two tweeners and a sprite,
 * each added both to LogicElementList and to the root's children. SetData must follow
 * construction: it builds the animation repository from the context's update dispatcher, ties the
 * intro and outro tweens to show and hide sounds, and initializes bindings and animations. Dispose
 * releases animations only if SetData ran, then bindings, then the base.
 */
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.CouponClaimTitlePanel;
using RENSAREN.Client.UserInterface.Animations;
using UnityEngine;
using AnimationRepository = RENSAREN.Client.UserInterface.Animations.AnimationRepository;

namespace RENSAREN.Client.UserInterface.CouponClaimTitlePanel
{
    public class CouponClaimTitlePanelLogic : AParsedUserInterfaceBase, ICouponClaimTitlePanel
    {
        public ILogicPanel CouponClaimTitlePanel { get; private set; }
        public ILogicTweener IntroTween { get; private set; }
        public ILogicTweener OutroTween { get; private set; }
        public ILogicSprite TopElement { get; private set; }

        private readonly BindingRepository mBindings = new BindingRepository();
        private AnimationRepository mAnimations;


        public CouponClaimTitlePanelLogic(AssetBundle source) : base("UserInterface/MetaUI/Panels/CouponClaimTitlePanel", source)
        {
            CreateLogicInstances();
        }

        private void CreateLogicInstances()
        {
            LogicElementList = new System.Collections.Generic.List<ILogicElement>();

            // The root panel has no parent and is also stored in the base Panel property; every
            // other element takes it as parent.
            CouponClaimTitlePanel = new LogicPanel(null, "/CouponClaimTitlePanel/CouponClaimTitlePanel");
            Panel = CouponClaimTitlePanel;

            IntroTween = new LogicTweener(CouponClaimTitlePanel, "/CouponClaimTitlePanel/IntroTween");
            LogicElementList.Add(IntroTween);
            CouponClaimTitlePanel.Children.Add(IntroTween);

            OutroTween = new LogicTweener(CouponClaimTitlePanel, "/CouponClaimTitlePanel/OutroTween");
            LogicElementList.Add(OutroTween);
            CouponClaimTitlePanel.Children.Add(OutroTween);

            TopElement = new LogicSprite(CouponClaimTitlePanel, "/CouponClaimTitlePanel/TopElement");
            LogicElementList.Add(TopElement);
            CouponClaimTitlePanel.Children.Add(TopElement);
        }

        public override void Dispose()
        {
            // mAnimations stays null until SetData runs, so a panel disposed before SetData skips
            // this step.
            if (mAnimations != null) mAnimations.Dispose();
            mBindings.Dispose();
            
            base.Dispose();
        }

        protected override void InitializeLogicClass()
        {
        }

        public void SetData(IUIContext uiContext)
        {
            mAnimations = new RENSAREN.Client.UserInterface.Animations.AnimationRepository(uiContext.UpdateDispatcher);
            // Pairs the show sound with IntroTween and the hide sound with OutroTween, passing 0
            // for the intro and 0.35f for the outro, with this panel as the target.
            mAnimations.BindBasicShowHideAnimation("Sound/UI/Show_Window_Head_0000", "Sound/UI/Hide_Window_Head_0000", IntroTween, 0, OutroTween, 0.35f, this);
            
            // Bindings are initialized before animations; nothing in this class registers a
            // binding, so mBindings holds none here.
            mBindings.Initialize();
            mAnimations.Initialize();
        }
    }
}
