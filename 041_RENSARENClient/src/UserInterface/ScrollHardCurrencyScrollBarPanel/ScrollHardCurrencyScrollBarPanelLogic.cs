/*
 * Wraps a panel that holds a scrollbar together with an intro tweener and an outro tweener, each
 * tied to a path in the loaded UI asset. The constructor creates and registers these elements
 * under the root panel. SetData then creates the animation repository from the given update
 * dispatcher, binds the show and hide tweens, and initializes the repositories. Nothing is ever
 * registered with mBindings here, but it is still initialized and disposed.
 */
using System.Collections.Generic;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface.ScrollHardCurrencyScrollBarPanel;
using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.Core.Compability.Interfaces.Timing;
using UnityEngine;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;

namespace RENSAREN.Client.UserInterface.ScrollHardCurrencyScrollBarPanel
{
	public class ScrollHardCurrencyScrollBarPanelLogic : AParsedUserInterfaceBase, IScrollHardCurrencyScrollBarPanel
	{
		private readonly BindingRepository mBindings = new BindingRepository();
		private AnimationRepository mAnimations;

		public ILogicPanel ScrollHardCurrencyScrollBarPanel { get; private set; }
		public ILogicScrollbar ScrollBar { get; private set; }
		public ILogicTweener PanelIntroTween { get; private set; }
		public ILogicTweener PanelOutroTween { get; private set; }

		public ScrollHardCurrencyScrollBarPanelLogic(AssetBundle source)
			: base("UserInterface/MetaUI/Panels/ScrollHardCurrencyScrollBarPanel", source)
		{
			CreateLogicInstances();
		}

		private void CreateLogicInstances()
		{
			// Each child goes both into the root's Children and into this list, and the root
			// itself becomes Panel.
			LogicElementList = new List<ILogicElement>();
			
			ScrollHardCurrencyScrollBarPanel = new LogicPanel(
				null,
				"/ScrollHardCurrencyScrollBarPanel/ScrollHardCurrencyScrollBarPanel");
			
			Panel = ScrollHardCurrencyScrollBarPanel;
			ScrollHardCurrencyScrollBarPanel.Children.Add(
			ScrollBar = new LogicScrollbar(
				ScrollHardCurrencyScrollBarPanel,
				"/ScrollHardCurrencyScrollBarPanel/ScrollBar"));
			LogicElementList.Add(ScrollBar);
			ScrollHardCurrencyScrollBarPanel.Children.Add(
			PanelIntroTween = new LogicTweener(
				ScrollHardCurrencyScrollBarPanel,
				"/ScrollHardCurrencyScrollBarPanel/PanelIntroTween"));
			LogicElementList.Add(PanelIntroTween);
			ScrollHardCurrencyScrollBarPanel.Children.Add(
			PanelOutroTween = new LogicTweener(
				ScrollHardCurrencyScrollBarPanel,
				"/ScrollHardCurrencyScrollBarPanel/PanelOutroTween"));
			LogicElementList.Add(PanelOutroTween);
		}

		#region overrides

		public override void Dispose()
		{
			// mAnimations stays null until SetData runs, so it is checked before being disposed.
			if (mAnimations != null)
				mAnimations.Dispose();

			mBindings.Dispose();
			// The base is disposed only after this class has released its own repositories.
			base.Dispose();
		}

		protected override void InitializeLogicClass() {}

		public void SetData(IUpdateDispatcher updateDispatcher)
		{
		    // The dispatcher passed in by the caller drives the animations, and a new repository
		    // is created on each SetData call.
		    mAnimations = new AnimationRepository(updateDispatcher);
            
            // Unlike the hard-currency list panel, this binding passes no sound paths.
            mAnimations.BindBasicShowHideAnimation(PanelIntroTween, PanelOutroTween, this);

			// Initialization comes only after the animation binding is set up, bindings before
			// animations.
			mBindings.Initialize();
		    mAnimations.Initialize();
		}

		#endregion
	}
}
