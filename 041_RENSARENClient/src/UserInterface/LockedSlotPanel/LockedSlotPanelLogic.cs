/*
 * Drives a locked slot panel that has no content of its own, only an intro tween and an outro
 * tween. The constructor builds the panel and its two tweens. SetData then attaches a show and
 * hide animation to those tweens on the given update dispatcher and initializes it.
 */
using System.Collections.Generic;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.LocalizationManagment;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface.LockedSlotPanel;
using RENSAREN.Client.UserInterface.Animations;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.LockedSlotPanel
{
	public class LockedSlotPanelLogic : AParsedUserInterfaceBase, ILockedSlotPanel
	{
		/// <summary>
		///   Initializes a new instance of the <see cref="LockedSlotPanelLogic" /> class.
		/// </summary>
		/// <param name="source"> The source. </param>
		public LockedSlotPanelLogic(AssetBundle source)
			:
				base("UserInterface/MetaUI/Panels/LockedSlotPanel", source)
		{
			CreateLogicInstances();
		}

		/// <summary>
		/// Stays null until SetData runs, which is why Dispose checks it before disposing.
		/// </summary>
		private AnimationRepository mAnimations;

		/// <summary>
		///   Gets the logic element:  /LockedSlotPanel/LockedSlotPanel
		/// </summary>
		public ILogicPanel LockedSlotPanel { get; private set; }

		/// <summary>
		///   Gets the logic element:  /LockedSlotPanel/IntroTween
		/// </summary>
		public ILogicTweener IntroTween { get; private set; }

		/// <summary>
		///   Gets the logic element:  /LockedSlotPanel/OutroTween
		/// </summary>
		public ILogicTweener OutroTween { get; private set; }

		/// <summary>
		/// No bindings are ever added to this repository, but it is still initialized and disposed
		/// alongside the animations.
		/// </summary>
		private readonly BindingRepository mBindings = new BindingRepository();

		/// <summary>
		///   Creates the logic instances.
		/// </summary>
		private void CreateLogicInstances()
		{
			// The panel is the root and is assigned to Panel; the two tweens are listed and also
			// added as its children.
			LogicElementList = new List<ILogicElement>();
			LockedSlotPanel = new LogicPanel(null, "/LockedSlotPanel/LockedSlotPanel");
			Panel = LockedSlotPanel;

			IntroTween = new LogicTweener(LockedSlotPanel, "/LockedSlotPanel/IntroTween");
			LogicElementList.Add(IntroTween);
			LockedSlotPanel.Children.Add(IntroTween);
			OutroTween = new LogicTweener(LockedSlotPanel, "/LockedSlotPanel/OutroTween");
			LogicElementList.Add(OutroTween);
			LockedSlotPanel.Children.Add(OutroTween);
		}

		public override void Dispose()
		{
			if (mAnimations != null)
				mAnimations.Dispose();
			mBindings.Dispose();

			base.Dispose();
		}

		public void SetData(RENSAREN.Core.Compability.Interfaces.Timing.IUpdateDispatcher updateDispatcher)
		{
			// The animation only starts reacting after Initialize, which runs once both tweens are
			// bound.
			mAnimations = new AnimationRepository(updateDispatcher);
			mAnimations.BindBasicShowHideAnimation(IntroTween, 0, OutroTween, .35f, this);
			mBindings.Initialize();
			mAnimations.Initialize();
		}

		/// <summary>
		/// This panel has no element state to set up at start.
		/// </summary>
		protected override void InitializeLogicClass()
		{
		}
	}
}
