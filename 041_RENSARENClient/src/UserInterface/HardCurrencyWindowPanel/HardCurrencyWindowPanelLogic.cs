/*
 * Loads the hard-currency window panel from its resource path and asset bundle, and maps its
 * panel, cancel button and intro and outro tweeners to logic elements by hierarchy path. The
 * element tree is built in the constructor, but nothing is bound until SetData supplies the close
 * callback and UI context. At that point the show and hide tweens get sounds, and the cancel
 * button's click gets the callback. Dispose releases the animations if SetData created them, then
 * the bindings, then the base panel.
 */
namespace RENSAREN.Client.UserInterface.HardCurrencyWindowPanel
{
    using RENSAREN.Client.Interfaces.UserInterface;
    using RENSAREN.Client.Interfaces.UserInterface.HardCurrencyWindowPanel;
    using RENSAREN.Client.UserInterface.Animations;

    using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
    using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
    using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
    using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
    using Dalvevio.Unity.NGUI.DataBinding;

    using UnityEngine;

    public class HardCurrencyWindowPanelLogic : AParsedUserInterfaceBase, IHardCurrencyWindowPanel
    {
        #region Section: Fields

        /// <summary>
        /// Created together with the panel, so it exists even if SetData never runs; only SetData
        /// registers a binding in it.
        /// </summary>
        private readonly BindingRepository mBindings = new BindingRepository();

        /// <summary>
        /// Null until SetData, which needs the context's update dispatcher to create it.
        /// </summary>
        private AnimationRepository mAnimations;

        #endregion

        #region Section: Constructors

        public HardCurrencyWindowPanelLogic(AssetBundle source)
            : base("UserInterface/MetaUI/Panels/HardCurrencyWindowPanel", source)
        {
            CreateLogicInstances();
        }

        #endregion

        #region Section: Properties

        public ILogicPanel HardCurrencyWindowPanel { get; private set; }

        public ILogicButton CancelButton { get; private set; }

        public ILogicTweener IntroTween { get; private set; }

        public ILogicTweener OutroTween { get; private set; }

        #endregion

        #region Section: Methods

        private void CreateLogicInstances()
        {
            // Each child goes into this flat list and into the panel's Children; the panel itself
            // is only assigned to Panel and is not listed.
            LogicElementList = new System.Collections.Generic.List<ILogicElement>();
            HardCurrencyWindowPanel = new LogicPanel(null, "/HardCurrencyWindowPanel/HardCurrencyWindowPanel");
            Panel = HardCurrencyWindowPanel;
            // Paths are rooted at the prefab name; the button sits two groups below the panel.
            CancelButton = new LogicButton(HardCurrencyWindowPanel, "/HardCurrencyWindowPanel/TitleGroup/CancelButtonGroup/CancelButton");
            LogicElementList.Add(CancelButton);
            HardCurrencyWindowPanel.Children.Add(CancelButton);
            IntroTween = new LogicTweener(HardCurrencyWindowPanel, "/HardCurrencyWindowPanel/IntroTween");
            LogicElementList.Add(IntroTween);
            HardCurrencyWindowPanel.Children.Add(IntroTween);
            OutroTween = new LogicTweener(HardCurrencyWindowPanel, "/HardCurrencyWindowPanel/OutroTween");
            LogicElementList.Add(OutroTween);
            HardCurrencyWindowPanel.Children.Add(OutroTween);
        }

        #region Subsection: Cleanup

        public override void Dispose()
        {
            // Checked because mAnimations exists only after SetData has run.
            if (mAnimations != null) mAnimations.Dispose();
            mBindings.Dispose();
            base.Dispose();
            }

        #endregion

        protected override void InitializeLogicClass()
        {
        }

        #region Subsection: IHardCurrencyWindowPanel implementation

        public void SetData(System.Action closeAction, IUIContext uiContext)
        {
            mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);
            // The first sound path belongs to showing and the second to hiding, matching the intro
            // and outro tweens in that order.
            mAnimations.BindBasicShowHideAnimation("Sound/UI/Show_Window_Head_0000", "Sound/UI/Hide_Window_Head_0000", IntroTween, OutroTween, this);
            mBindings.Click(CancelButton, closeAction);
            // Each repository is initialized only after this method has registered its entries in
            // it.
            mBindings.Initialize();
            mAnimations.Initialize();
        }

        #endregion

        #endregion
    }
}
