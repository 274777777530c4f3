/*
 * Shows a single shell activation window, anchored to the top side at a fixed offset, and closes
 * it after a timed delay or when a close-skill-activation message arrives. The constructor that
 * takes the view model, update dispatcher and close callback first builds the panel through the
 * plain constructor. It then fills the panel with the shell data, subscribes to the mission
 * message and queues Hide after timeToShow on an animation repository. Receiving the message
 * disposes the scene, which stops the animations, hands the scene to the close callback and then
 * runs the base cleanup.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.Wrapper;
using Dalvevio.Unity.NGUI.Internal;
using RENSAREN.Client.Interfaces.UserInterface.ShellActivationScene;
using RENSAREN.Client.Interfaces.UserInterface.ShellActivationWindowPanel;
using UnityEngine;
using Object = UnityEngine.Object;
using RENSAREN.Client.UserInterface.ShellActivationWindowPanel;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.Core.Compability.Interfaces.Timing;

namespace RENSAREN.Client.UserInterface.ShellActivationScene
{
    public class ShellActivationSceneLogic : ABaseUserInterfaceScene, IShellActivationScene
    {
        /// <summary>
        /// Receives this scene on Dispose; only the callback constructor assigns it, as with
        /// mAnimations.
        /// </summary>
        private readonly Action<IDisposable> mOnClose;

        private readonly AnimationRepository mAnimations;
        #region Elements
        public IAnchorWrapper _Anchor_ShellActivationWindow0 { get; private set; }
		public IShellActivationWindowPanel ShellActivationWindowPanel { get; private set; }
		#endregion
		

        #region Constructor
        public ShellActivationSceneLogic(ILogicRoot logicRoot)
            : base(logicRoot)
        {
		_Anchor_ShellActivationWindow0 = logicRoot.CreateAnchor("_Anchor_ShellActivationWindow0", UIAnchor.Side.Top, new Vector2(0, 0), new Vector2(61, -60), null, 0);
			ShellActivationWindowPanel = new ShellActivationWindowPanelLogic(null);
			logicRoot.AttachPanelToAnchor(ShellActivationWindowPanel, _Anchor_ShellActivationWindow0);
			ShellActivationWindowPanel.Position = new Vector3(ShellActivationWindowPanel.Position.x, ShellActivationWindowPanel.Position.y, 0);
			InitializeLogic();
        }
		
		public ShellActivationSceneLogic(ILogicRoot logicRoot, IShellActivationWindowPanel shellactivationwindowpanel)
	: base(logicRoot)
{
		_Anchor_ShellActivationWindow0 = logicRoot.CreateAnchor("_Anchor_ShellActivationWindow0", UIAnchor.Side.Top, new Vector2(0, 0), new Vector2(61, -60), null, 0);
			ShellActivationWindowPanel = shellactivationwindowpanel;
			logicRoot.AttachPanelToAnchor(ShellActivationWindowPanel, _Anchor_ShellActivationWindow0);
			ShellActivationWindowPanel.Position = new Vector3(ShellActivationWindowPanel.Position.x, ShellActivationWindowPanel.Position.y, 0);
	InitializeLogic();
} 
		
		public override IEnumerable<IUserInterfaceBase> Panels
        {
	        get
	        {
		        yield return ShellActivationWindowPanel;
	        }
        }
		
		public override IEnumerable<IAnchorWrapper> Anchors
        {
	        get
	        {
		        yield return _Anchor_ShellActivationWindow0;
	        }
        }

        /// <summary>
        /// Chains to the single-argument constructor so the panel exists before SetData; Dispose
        /// relies on the fields that only this constructor assigns.
        /// </summary>
        public ShellActivationSceneLogic(ILogicRoot logicRoot, IShellContentViewModel shell, 
            IUpdateDispatcher updateDispatcher, Action<IDisposable> onClose, float timeToShow) : this(logicRoot)
        {
            mAnimations = new AnimationRepository(updateDispatcher);
            this.mOnClose = onClose;
            this.ShellActivationWindowPanel.SetData(shell);
            Mission.MissionInstance.Messaging.Register<Mission.CloseSkillActivationMessage>(OnCloseSkillActivation);
            // Queues Hide to run after waiting timeToShow, starting right away; the chain is built
            // before the repository's Initialize call below.
            mAnimations.TriggerImmediate().Wait(timeToShow).Do(Hide);
            this.mAnimations.Initialize();
        }

        void OnCloseSkillActivation(Mission.CloseSkillActivationMessage message)
        {
            Dispose();
        }

        #endregion

        #region InitializeLogic
        private void InitializeLogic()
        {
        }
        #endregion

        /// <summary>
        /// Stops the animations before notifying the owner, then releases the base scene; the
        /// callback receives this scene as the IDisposable.
        /// </summary>
        public override void Dispose()
        {
            this.mAnimations.Dispose();
            this.mOnClose(this);
            base.Dispose();
        }
    }
}
