/*
 * Builds a scene with three anchors. It attaches a black-screen panel and a rotation-leave panel
 * to the first two and passes data to the rotation-leave panel. SetData wraps the content view
 * model in an observable and hands both to the panel. It then rebuilds a render-texture studio,
 * but only when the content is a character with a current skin; otherwise the panel's render
 * texture stays hidden. That studio is the only resource this class creates and releases itself:
 * it is torn down before every rebuild and in Dispose, which also disposes the bindings before the
 * base scene.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.Wrapper;
using Dalvevio.Unity.NGUI.DataBinding;
using JetBrains.Annotations;
using RENSAREN.Client.Interfaces.Metagameplay;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.BlackScreenPanel;
using RENSAREN.Client.Interfaces.UserInterface.RotationLeaveScene;
using RENSAREN.Client.Interfaces.UserInterface.RotationLeavePanel;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.Metagameplay;
using RENSAREN.Client.UserInterface.BlackScreenPanel;
using RENSAREN.Client.UserInterface.Observables;
using RENSAREN.Client.UserInterface.RotationLeavePanel;
using RENSAREN.Client.UserInterface.ViewModels.MetaUI.Content;
using RENSAREN.Client.Visualization.Agents;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.RotationLeaveScene
{
    [UsedImplicitly]
    public class RotationLeaveSceneLogic : ABaseUserInterfaceScene, IRotationLeaveScene
    {
        /// <summary>
        /// Renders the current skin into the panel's render texture; null when the content is not a
        /// character with a skin, and reset to null after disposal so a second dispose does
        /// nothing.
        /// </summary>
        private IRenderTextureStudio mRenderTextureStudio;
        private IAnchorWrapper _Anchor_BlackScreen0;
        private IAnchorWrapper _Anchor_RotationLeave1;
        private IAnchorWrapper _Anchor_ThankYouDialog2;
        private IBlackScreenPanel _BlackScreenPanel;
        private IRotationLeavePanel _RotationLeavePanel;

        public IAnchorWrapper Anchor_BlackScreen0
        {
            get { return _Anchor_BlackScreen0; }
            private set { _Anchor_BlackScreen0 = value; }
        }

        public IAnchorWrapper Anchor_RotationLeave1
        {
            get { return _Anchor_RotationLeave1; }
            private set { _Anchor_RotationLeave1 = value; }
        }

        public IAnchorWrapper Anchor_ThankYouDialog2
        {
            get { return _Anchor_ThankYouDialog2; }
            private set { _Anchor_ThankYouDialog2 = value; }
        }

        public IBlackScreenPanel BlackScreenPanel
        {
            get { return _BlackScreenPanel; }
            private set { _BlackScreenPanel = value; }
        }

        public IRotationLeavePanel RotationLeavePanel
        {
            get { return _RotationLeavePanel; }
            private set { _RotationLeavePanel = value; }
        }

        /// <summary>
        /// Yields the two attached panels in attach order; Anchor_ThankYouDialog2 has no panel, so
        /// it appears in Anchors but has no counterpart here.
        /// </summary>
        public override IEnumerable<IUserInterfaceBase> Panels
        {
            get
            {
                yield return BlackScreenPanel;
                yield return RotationLeavePanel;
            }
        }

        public override IEnumerable<IAnchorWrapper> Anchors
        {
            get
            {
                yield return Anchor_BlackScreen0;
                yield return Anchor_RotationLeave1;
                yield return Anchor_ThankYouDialog2;
            }
        }
        /// <summary>
        /// Builds default panel logics, passing null to their constructors, and delegates to the
        /// injecting constructor below.
        /// </summary>
        public RotationLeaveSceneLogic([NotNull] ILogicRoot logicRoot) : 
            this(logicRoot,                
                new BlackScreenPanelLogic(null),
                new RotationLeavePanelLogic(null))
        {
        }
        /// <summary>
        /// Initialized at the end of SetData and disposed in Dispose; nothing in this class
        /// registers bindings on it before Initialize is called.
        /// </summary>
        private readonly BindingRepository mBindings = new BindingRepository();
        public RotationLeaveSceneLogic([NotNull] ILogicRoot logicRoot,
                                    
                                      [NotNull] IBlackScreenPanel blackscreenpanel,
                                      [NotNull] IRotationLeavePanel rotationleavepanel)
            : base(logicRoot)
        {
            // Anchor creation
             
            Anchor_BlackScreen0 = logicRoot.CreateAnchor("Anchor_BlackScreen0", UIAnchor.Side.Center, new Vector2(0, 0), new Vector2(0, 0), null);
            BlackScreenPanel = blackscreenpanel;
            // The panel is attached before its Position is read, so the line below zeroes only z
            // and keeps the x and y the panel has after attachment.
            logicRoot.AttachPanelToAnchor(BlackScreenPanel, Anchor_BlackScreen0);
            // Adapt depth to global depth setting.
            BlackScreenPanel.Position = new Vector3(BlackScreenPanel.Position.x, BlackScreenPanel.Position.y, 0);
             
            // Only this anchor gets a non-zero second Vector2; the other two pass zeros for both
            // vectors.
            Anchor_RotationLeave1 = logicRoot.CreateAnchor("Anchor_RotationLeave1", UIAnchor.Side.Center, new Vector2(0, 0), new Vector2(-180, -36), null);
            RotationLeavePanel = rotationleavepanel;
            logicRoot.AttachPanelToAnchor(RotationLeavePanel, Anchor_RotationLeave1);
            // Adapt depth to global depth setting.
            RotationLeavePanel.Position = new Vector3(RotationLeavePanel.Position.x, RotationLeavePanel.Position.y, 0);
             
            // Nothing is attached to this anchor in this class, but it is still listed in Anchors.
            Anchor_ThankYouDialog2 = logicRoot.CreateAnchor("Anchor_ThankYouDialog2", UIAnchor.Side.Center, new Vector2(0, 0), new Vector2(0, 0), null);
            InitializeLogic();
        }
        private void InitializeLogic()
        {
        }
        /// <summary>
        /// The panel gets the view model, the observable wrapper and the close callback first. The
        /// studio is then rebuilt from the raw content view model, and bindings are initialized
        /// last. A repeated call replaces the previous studio because setup disposes it first.
        /// </summary>
        public void SetData(IRotationLeaveItemViewModel viewModel, Action onCloseCallback, IBalanceViewModels balanceViewModels, IUIContext uiContext)
        {
            var contentViewModel = viewModel.ContentViewModel;
            // A new wrapper is created on every call and is passed only to the panel.
            var observableContentViewModel = new ObservableContentViewModel(contentViewModel);

            RotationLeavePanel.SetData(viewModel, observableContentViewModel, onCloseCallback, balanceViewModels, uiContext);
            SetupRenderTextureStudio(contentViewModel);
            mBindings.Initialize();
        }
        private void SetupRenderTextureStudio(IContentViewModel contentViewModel)
        {
            // Disposing first also hides the render texture, so it stays hidden unless the
            // character-with-skin branch below turns it back on.
            DisposeRenderTextureStudio();
            var characterContentViewModel = contentViewModel as CharacterContentViewModel;
            // Non-character content, or a character whose CurrentSkin.Value is null, gets no
            // studio.
            if (characterContentViewModel != null && characterContentViewModel.CurrentSkin.Value != null)
            {
                var skinViewModel = characterContentViewModel.CurrentSkin.Value;
                // The agent is created through a lambda, so instantiation happens whenever the
                // studio invokes it, not here; the lambda captures skinViewModel from this call.
                mRenderTextureStudio = new RenderTextureStudio(Dalvevio.Unity.ResourceLoading.UnityResources.Instance, () => new AgentPrefabInstantiator(Dalvevio.Unity.ResourceLoading.UnityResources.Instance).InstantiateAgent(skinViewModel.SkinPresentationData), skinViewModel.SkinPresentationData.RenderTextureStudioPrefabPath);
                RotationLeavePanel.RenderTexture.Visible = true;
            }
        }
        private void DisposeRenderTextureStudio()
        {
            // Hides the texture whether or not a studio exists.
            RotationLeavePanel.RenderTexture.Visible = false;
            if (mRenderTextureStudio != null)
            {
                mRenderTextureStudio.Dispose();
                mRenderTextureStudio = null;
            }
        }
        /// <summary>
        /// Releases the studio, then the bindings, then the base scene.
        /// </summary>
        public override void Dispose()
        {
            DisposeRenderTextureStudio();
            mBindings.Dispose();
            base.Dispose();
        }
    }
}
