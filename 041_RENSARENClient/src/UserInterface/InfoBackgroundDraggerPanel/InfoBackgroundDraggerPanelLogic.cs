/*
 * Loads the info background dragger panel from its resource path and asset bundle, and maps the
 * panel, its drag-contents element and its intro and outro tweeners to logic elements by hierarchy
 * path. SetData connects the drag contents to a draggable panel supplied by the caller. It also
 * binds the tweens as a show and hide animation with no sounds, using the context's update
 * dispatcher. The binding repository is initialized there even though this class registers no
 * binding in it. Dispose follows the same order as the hard-currency window panel: animations if
 * present, then bindings, then the base.
 */
namespace RENSAREN.Client.UserInterface.InfoBackgroundDraggerPanel
{
    using RENSAREN.Client.Interfaces.UserInterface;
    using RENSAREN.Client.Interfaces.UserInterface.InfoBackgroundDraggerPanel;
    using RENSAREN.Client.UserInterface.Animations;

    using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
    using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
    using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
    using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
    using Dalvevio.Unity.NGUI.DataBinding;

    using UnityEngine;

    public class InfoBackgroundDraggerPanelLogic : AParsedUserInterfaceBase, IInfoBackgroundDraggerPanel
    {
        #region Section: Fields

        /// <summary>
        /// Always created; SetData registers nothing in it but still initializes it, and Dispose
        /// releases it.
        /// </summary>
        private readonly BindingRepository mBindings = new BindingRepository();

        /// <summary>
        /// Stays null until SetData runs.
        /// </summary>
        private AnimationRepository mAnimations;

        #endregion

        #region Section: Constructors

        public InfoBackgroundDraggerPanelLogic(AssetBundle source)
            : base("UserInterface/MetaUI/Panels/InfoBackgroundDraggerPanel", source)
        {
            CreateLogicInstances();
        }

        #endregion

        #region Section: Properties

        public ILogicPanel InfoBackgroundDraggerPanel { get; private set; }

        public ILogicDragPanelContents BackgroundDragger { get; private set; }

        public ILogicTweener IntroTween { get; private set; }

        public ILogicTweener OutroTween { get; private set; }

        #endregion

        #region Section: Methods

        private void CreateLogicInstances()
        {
            LogicElementList = new System.Collections.Generic.List<ILogicElement>();
            InfoBackgroundDraggerPanel = new LogicPanel(null, "/InfoBackgroundDraggerPanel/InfoBackgroundDraggerPanel");
            Panel = InfoBackgroundDraggerPanel;
            // Parented to the panel; the draggable panel it moves is not set here but assigned in
            // SetData.
            BackgroundDragger = new LogicDragPanelContents(InfoBackgroundDraggerPanel, "/InfoBackgroundDraggerPanel/BackgroundDragger");
            LogicElementList.Add(BackgroundDragger);
            InfoBackgroundDraggerPanel.Children.Add(BackgroundDragger);
            IntroTween = new LogicTweener(InfoBackgroundDraggerPanel, "/InfoBackgroundDraggerPanel/IntroTween");
            LogicElementList.Add(IntroTween);
            InfoBackgroundDraggerPanel.Children.Add(IntroTween);
            OutroTween = new LogicTweener(InfoBackgroundDraggerPanel, "/InfoBackgroundDraggerPanel/OutroTween");
            LogicElementList.Add(OutroTween);
            InfoBackgroundDraggerPanel.Children.Add(OutroTween);
        }

        #region Subsection: Cleanup

        public override void Dispose()
        {
            // Checked because mAnimations is created only in SetData.
            if (mAnimations != null) mAnimations.Dispose();
            mBindings.Dispose();
            base.Dispose();
            }

        #endregion

        protected override void InitializeLogicClass()
        {
        }

        #region Subsection: IInfoBackgroundDraggerPanel implementation

        public void SetData(ILogicDraggablePanel draggablePanel, IUIContext uiContext)
        {
            mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);
            // Assigned before the animations are bound, so the dragger targets the caller's panel
            // by the time both repositories initialize.
            BackgroundDragger.DraggablePanel = draggablePanel;
            // Same call as in the window panel, but without the show and hide sound paths.
            mAnimations.BindBasicShowHideAnimation(IntroTween, OutroTween, this);
            // Initialized with no bindings registered; the animations follow once their show and
            // hide binding is in place.
            mBindings.Initialize();
            mAnimations.Initialize();
        }

        #endregion

        #endregion
    }
}
