/*
 * Wraps a draggable background panel that has intro and outro tweens. The constructor passes a
 * resource path and the asset bundle to the base class. It then builds a root panel and three
 * child elements, and each child is added both to LogicElementList and to the panel's Children.
 * SetData must run afterwards: it gives the drag contents a draggable panel, creates an animation
 * repository on the update dispatcher, binds the tweens as show and hide, and initializes bindings
 * and animations. Dispose releases the animations, then the bindings, then the base.
 */
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface.HardCurrencyBackgroundDraggerPanel;
using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.Core.Compability.Interfaces.Timing;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.HardCurrencyBackgroundDraggerPanel
{
	public class HardCurrencyBackgroundDraggerPanelLogic : AParsedUserInterfaceBase, IHardCurrencyBackgroundDraggerPanel
	{
		/// <summary>
		/// Stays null until SetData runs, which is why Dispose checks it before disposing.
		/// </summary>
		private AnimationRepository mAnimations;
		
		
		public ILogicPanel HardCurrencyBackgroundDraggerPanel { get; private set; }
		public ILogicDragPanelContents BackgroundDragger { get; private set; }
		public ILogicTweener PanelIntroTween { get; private set; }
		public ILogicTweener PanelOutroTween { get; private set; }
		
		/// <summary>
		/// Created together with the object, so Dispose can release it without a null check even if
		/// SetData never ran.
		/// </summary>
		private readonly BindingRepository mBindings = new BindingRepository();
		
		public HardCurrencyBackgroundDraggerPanelLogic (AssetBundle source)
			: base("UserInterface/MetaUI/Panels/HardCurrencyBackgroundDraggerPanel", source)
		{
			CreateLogicInstances();
		}
		
		private void CreateLogicInstances ()
		{
			LogicElementList = new System.Collections.Generic.List<ILogicElement>();
			
			HardCurrencyBackgroundDraggerPanel = new LogicPanel(null, "/HardCurrencyBackgroundDraggerPanel/HardCurrencyBackgroundDraggerPanel");
			Panel = HardCurrencyBackgroundDraggerPanel;
			BackgroundDragger = new LogicDragPanelContents(HardCurrencyBackgroundDraggerPanel, "/HardCurrencyBackgroundDraggerPanel/BackgroundDragger");
			LogicElementList.Add(BackgroundDragger);
			HardCurrencyBackgroundDraggerPanel.Children.Add(BackgroundDragger);
			PanelIntroTween = new LogicTweener(HardCurrencyBackgroundDraggerPanel, "/HardCurrencyBackgroundDraggerPanel/PanelIntroTween");
			LogicElementList.Add(PanelIntroTween);
			HardCurrencyBackgroundDraggerPanel.Children.Add(PanelIntroTween);
			PanelOutroTween = new LogicTweener(HardCurrencyBackgroundDraggerPanel, "/HardCurrencyBackgroundDraggerPanel/PanelOutroTween");
			LogicElementList.Add(PanelOutroTween);
			HardCurrencyBackgroundDraggerPanel.Children.Add(PanelOutroTween);
		}
	
		public override void Dispose()
		{
			if (mAnimations != null) mAnimations.Dispose();
			mBindings.Dispose();
			
			// Base disposal comes last, after the repositories that were given this panel's tweens
			// have been released.
			base.Dispose();
		}
		
		protected override void InitializeLogicClass()
		{
		}

		public void SetData(IUpdateDispatcher updateDispatcher, ILogicDraggablePanel draggablePanel)
		{
			BackgroundDragger.DraggablePanel = draggablePanel;
			
			mAnimations = new AnimationRepository (updateDispatcher);
			mAnimations.BindBasicShowHideAnimation (PanelIntroTween, PanelOutroTween, this);
			// Both repositories are initialized only after the tween pair is bound, with the
			// bindings first and the animations second.
			mBindings.Initialize();
			mAnimations.Initialize();
		}
	}
}
