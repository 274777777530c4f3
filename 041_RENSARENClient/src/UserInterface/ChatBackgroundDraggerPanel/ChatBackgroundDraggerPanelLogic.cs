/*
 * Wraps the chat background dragger panel loaded from the given asset bundle and exposes its root
 * panel, a drag-contents element, and intro and outro tweeners as logic elements. The constructor
 * resolves every element by path once. SetData must then be called to attach the draggable panel
 * that the dragger moves and to bind the two tweeners as the show and hide animations. The
 * animation repository exists only after SetData, so Dispose checks it for null, while the binding
 * repository is created with the object and is always disposed.
 */
namespace RENSAREN.Client.UserInterface.ChatBackgroundDraggerPanel
{
	public class ChatBackgroundDraggerPanelLogic
		: Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI.AParsedUserInterfaceBase,
			Interfaces.UserInterface.ChatBackgroundDraggerPanel.IChatBackgroundDraggerPanel
	{
		private UserInterface.Animations.AnimationRepository mAnimations;
		private readonly Dalvevio.Unity.NGUI.DataBinding.BindingRepository mBindings
			= new Dalvevio.Unity.NGUI.DataBinding.BindingRepository();

		public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicPanel ChatBackgroundDraggerPanel { get; private set; }
		public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicDragPanelContents BackgroundDragger { get; private set; }
		public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicTweener IntroTween { get; private set; }
		public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicTweener OutroTween { get; private set; }

		public ChatBackgroundDraggerPanelLogic(UnityEngine.AssetBundle source)
			: base(@"UserInterface/MetaUI/Panels/ChatBackgroundDraggerPanel", source)
		{
			this.CreateLogicInstances();
		}

		private void CreateLogicInstances()
		{
			// The root panel has no parent and is stored in Panel rather than in this list. Each
			// child is both listed here and added to the root's Children, with a path that starts
			// under the root's own name.
			this.LogicElementList = new System.Collections.Generic.List<Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicElement>();

			this.ChatBackgroundDraggerPanel = new Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements.LogicPanel(null, @"/ChatBackgroundDraggerPanel/ChatBackgroundDraggerPanel");
			this.Panel = this.ChatBackgroundDraggerPanel;
			this.BackgroundDragger = new Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements.LogicDragPanelContents(this.ChatBackgroundDraggerPanel, @"/ChatBackgroundDraggerPanel/BackgroundDragger");
			this.LogicElementList.Add(this.BackgroundDragger);
			this.ChatBackgroundDraggerPanel.Children.Add(this.BackgroundDragger);
			this.IntroTween = new Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements.LogicTweener(this.ChatBackgroundDraggerPanel, @"/ChatBackgroundDraggerPanel/IntroTween");
			this.LogicElementList.Add(this.IntroTween);
			this.ChatBackgroundDraggerPanel.Children.Add(this.IntroTween);
			this.OutroTween = new Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements.LogicTweener(this.ChatBackgroundDraggerPanel, @"/ChatBackgroundDraggerPanel/OutroTween");
			this.LogicElementList.Add(this.OutroTween);
			this.ChatBackgroundDraggerPanel.Children.Add(this.OutroTween);
		}

		public override void Dispose()
		{
			// This is null until the first SetData call, because the animation repository is
			// created there.
			if(this.mAnimations != null) { this.mAnimations.Dispose(); }
			this.mBindings.Dispose();
			base.Dispose();
		}

		protected override void InitializeLogicClass()
		{
		}

		public void SetData(Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicDraggablePanel draggablePanel, Interfaces.UserInterface.IUIContext uiContext)
		{
			this.mAnimations = new UserInterface.Animations.AnimationRepository(uiContext.UpdateDispatcher);
			this.BackgroundDragger.DraggablePanel = draggablePanel;
			// This wires the intro and outro tweeners to this panel's show and hide. Both
			// repositories are initialized only after the dragger target and this animation
			// binding have been set.
			this.mAnimations.BindBasicShowHideAnimation(this.IntroTween, this.OutroTween, this);
			this.mBindings.Initialize();
			this.mAnimations.Initialize();
		}
	}
}
