/*
 * Wraps a scrollbar panel for an item list. It holds a background dragger, intro and outro
 * tweeners and a scrollbar, each tied to a path in the loaded UI asset. The constructor creates
 * these elements and registers them under the root panel. SetData links the dragger to a draggable
 * panel the caller supplies, binds the show and hide tweens to an animation repository driven by
 * the given update dispatcher, and then initializes both repositories. Dispose skips the
 * animations if SetData never ran.
 */
using System.Collections.Generic;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface.ScrollItemsScrollBarPanel;
using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.Core.Compability.Interfaces.Timing;
using UnityEngine;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;

namespace RENSAREN.Client.UserInterface.ScrollItemsScrollBarPanel
{
	public class ScrollItemsScrollBarPanelLogic : AParsedUserInterfaceBase, IScrollItemsScrollBarPanel
	{
		private readonly BindingRepository mBindings = new BindingRepository();
		private AnimationRepository mAnimations;

		public ILogicPanel ScrollItemsScrollBarPanel { get; private set; }
		/// <summary>
		/// Stays unconnected until SetData gives it the draggable panel it acts on.
		/// </summary>
		public ILogicDragPanelContents BackgroundDragger { get; private set; }
		public ILogicTweener IntroTween { get; private set; }
		public ILogicTweener OutroTween { get; private set; }
		public ILogicScrollbar ScrollBar { get; private set; }

		public ScrollItemsScrollBarPanelLogic(AssetBundle source)
			: base("UserInterface/MetaUI/Panels/ScrollItemsScrollBarPanel", source)
		{
			CreateLogicInstances();
		}

		private void CreateLogicInstances()
		{
			// Each child is added both to the root's Children and to this list, while the root is
			// assigned to Panel.
			LogicElementList = new List<ILogicElement>();
			
			ScrollItemsScrollBarPanel = new LogicPanel(
				null,
				"/ScrollItemsScrollBarPanel/ScrollItemsScrollBarPanel");
			
			Panel = ScrollItemsScrollBarPanel;
			ScrollItemsScrollBarPanel.Children.Add(
			BackgroundDragger = new LogicDragPanelContents(
				ScrollItemsScrollBarPanel,
				"/ScrollItemsScrollBarPanel/BackgroundDragger"));
			LogicElementList.Add(BackgroundDragger);
			ScrollItemsScrollBarPanel.Children.Add(
			IntroTween = new LogicTweener(
				ScrollItemsScrollBarPanel,
				"/ScrollItemsScrollBarPanel/IntroTween"));
			LogicElementList.Add(IntroTween);
			ScrollItemsScrollBarPanel.Children.Add(
			OutroTween = new LogicTweener(
				ScrollItemsScrollBarPanel,
				"/ScrollItemsScrollBarPanel/OutroTween"));
			LogicElementList.Add(OutroTween);
			ScrollItemsScrollBarPanel.Children.Add(
			ScrollBar = new LogicScrollbar(
				ScrollItemsScrollBarPanel,
				"/ScrollItemsScrollBarPanel/ScrollBar"));
			LogicElementList.Add(ScrollBar);
		}
		#region overrides

		public override void Dispose()
		{
			// Guards against disposal before SetData has created the repository.
			if (mAnimations != null)
				mAnimations.Dispose();

			mBindings.Dispose();
			base.Dispose();
		}

		protected override void InitializeLogicClass() {}

		public void SetData(ILogicDraggablePanel draggablePanel, IUpdateDispatcher updateDispatcher)
		{
			// A new animation repository is built from the caller's dispatcher each time SetData
			// is called.
			mAnimations = new AnimationRepository(updateDispatcher);
		    // Connects the background dragger to the caller's draggable panel, which this panel
		    // does not own.
		    BackgroundDragger.DraggablePanel = draggablePanel;
			// The tweens are bound without any sound paths.
			mAnimations.BindBasicShowHideAnimation(IntroTween, OutroTween, this);

			// The repositories are initialized only after the dragger and the animations are set
			// up.
			mBindings.Initialize();
		    mAnimations.Initialize();
		}

		#endregion
	}
}
