/*
 * Builds the logic elements of a background panel, which are the panel itself plus an intro
 * tweener and an outro tweener under it, and wires them into a show/hide animation and data
 * bindings. The constructor in the other part calls CreateLogicInstances, so both tweeners exist
 * before SetData binds them. Dispose tears down the animations, then the bindings, then the base.
 */
using UnityEngine;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.UserInterface.Animations;
namespace RENSAREN.Client.UserInterface.FactionTrophiesBackgroundPanel {
    public partial class FactionTrophiesBackgroundPanelLogic {
        #region -= logic instances =-
        public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicPanel FactionTrophiesBackgroundPanel { get; private set; }
        public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicTweener IntroTween { get; private set; }
        public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicTweener OutroTween { get; private set; }
        private void CreateLogicInstances() {
            LogicElementList = new System.Collections.Generic.List<Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicElement>();
            // The panel gets a null parent, which makes it the root. Each tweener below takes it
            // as parent and is added both to its Children and to LogicElementList.
            FactionTrophiesBackgroundPanel = new Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements.LogicPanel(null, "/FactionTrophiesBackgroundPanel/FactionTrophiesBackgroundPanel");
            Panel = FactionTrophiesBackgroundPanel;
            IntroTween = new Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements.LogicTweener(FactionTrophiesBackgroundPanel, "/FactionTrophiesBackgroundPanel/IntroTween");
            LogicElementList.Add(IntroTween);
            FactionTrophiesBackgroundPanel.Children.Add(IntroTween);
            OutroTween = new Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements.LogicTweener(FactionTrophiesBackgroundPanel, "/FactionTrophiesBackgroundPanel/OutroTween");
            LogicElementList.Add(OutroTween);
            FactionTrophiesBackgroundPanel.Children.Add(OutroTween);
        }
        #endregion
        #region Initialization
        protected override void InitializeLogicClass() {
        }
        #endregion

        private RENSAREN.Client.UserInterface.Animations.AnimationRepository mAnimations;

        public void SetData( IUIContext uiContext ) {
            // The repository runs on the UI context's update dispatcher. The intro/outro pair
            // becomes this panel's show and hide animation before the bindings and then the
            // animations are initialized.
            mAnimations = new RENSAREN.Client.UserInterface.Animations.AnimationRepository(uiContext.UpdateDispatcher);
            mAnimations.BindBasicShowHideAnimation(IntroTween, OutroTween, this);
            // Bindings
            mBindings.Initialize();
            // Start Animations
            mAnimations.Initialize();
        }

        public override void Dispose() {
            // mAnimations stays null if SetData never ran, hence the check; mBindings is created
            // with the field and needs none.
            if (mAnimations != null) {
                mAnimations.Dispose();
            }
            mBindings.Dispose();
            base.Dispose();
        }
    }
}
