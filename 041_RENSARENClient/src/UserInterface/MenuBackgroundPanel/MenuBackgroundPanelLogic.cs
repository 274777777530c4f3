/*
 * Wraps the menu background panel loaded from the given asset bundle; construction builds a panel
 * element with an intro tweener and an outro tweener as its children. SetData must then be called
 * to create the animation repository, bind the two tweeners as the panel's show and hide
 * animations, and initialize the bindings and animations. Dispose releases the animations if
 * SetData created them, then the bindings, then the base.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.Wrapper;
using Dalvevio.Unity.NGUI.DataBinding;
using Dalvevio.Unity.NGUI.Internal;
using RENSAREN.Client.Interfaces.UserInterface.MenuBackgroundPanel;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.Core.Compability.Interfaces.Timing;
using UnityEngine;
using RENSAREN.Client.Interfaces;
using RENSAREN.Client.Interfaces.UserInterface;
using Dalvevio.Unity.Interfaces.LogicConnection;
namespace RENSAREN.Client.UserInterface.MenuBackgroundPanel
{
	public class MenuBackgroundPanelLogic : AParsedUserInterfaceBase, IMenuBackgroundPanel, IUserInterfaceBase, IValidProvider, IDisposable
	{
		/// <summary>
		/// Created with the instance and disposed in Dispose; SetData initializes it.
		/// </summary>
		private readonly BindingRepository mBindings = new BindingRepository();

		/// <summary>
		/// Stays null until SetData runs, which is why Dispose uses a null-conditional call.
		/// </summary>
		private AnimationRepository mAnimations = null;

		public ILogicPanel MenuBackgroundPanel { get; private set; } = null;

		public ILogicTweener IntroTween { get; private set; } = null;

		public ILogicTweener OutroTween { get; private set; } = null;

		public MenuBackgroundPanelLogic(AssetBundle source)
			: base("UserInterface/MetaUI/Panels/MenuBackgroundPanel", source)
		{
			CreateLogicInstances();
		}

		private void CreateLogicInstances()
		{
			// Each tweener is registered both in this flat element list and as a child of the
			// panel; the panel itself is assigned to Panel instead of being added to the list.
			base.LogicElementList = new List<ILogicElement>();
			MenuBackgroundPanel = new LogicPanel(null, "/MenuBackgroundPanel/MenuBackgroundPanel");
			Panel = MenuBackgroundPanel;
			IntroTween = new LogicTweener(MenuBackgroundPanel, "/MenuBackgroundPanel/IntroTween");
			base.LogicElementList.Add(IntroTween);
			MenuBackgroundPanel.Children.Add(IntroTween);
			OutroTween = new LogicTweener(MenuBackgroundPanel, "/MenuBackgroundPanel/OutroTween");
			base.LogicElementList.Add(OutroTween);
			MenuBackgroundPanel.Children.Add(OutroTween);
		}

		public override void Dispose()
		{
			mAnimations?.Dispose();
			mBindings.Dispose();
			base.Dispose();
		}

		public void SetData(IUpdateDispatcher updateDispatcher)
		{
			mAnimations = new AnimationRepository(updateDispatcher);
			// Pairs the intro tweener with showing and the outro tweener with hiding, before
			// either repository is initialized.
			mAnimations.BindBasicShowHideAnimation(IntroTween, OutroTween, this);
			mBindings.Initialize();
			// The bindings are initialized before the animations.
			mAnimations.Initialize();
		}

		protected override void InitializeLogicClass()
		{
		}
	}
}
