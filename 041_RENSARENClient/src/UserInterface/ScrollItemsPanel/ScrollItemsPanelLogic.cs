/*
 * Builds a paged item panel whose content changes are animated. The constructor creates a root
 * panel holding a layout grid and six tweeners. SetData wires two trigger chains on an
 * AnimationRepository, one for each direction, that react when the previous or next flag is true.
 * Each chain plays a sound, clears its flag and disables the paging buttons. It then hides the old
 * content, moves the paging view model, shows the new content and enables the buttons again.
 */
namespace RENSAREN.Client.UserInterface.ScrollItemsPanel {

	using System.Collections.Generic;
	using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
	using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
	using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
	using Dalvevio.Unity.NGUI.DataBinding;
	using RENSAREN.Client.Interfaces.UserInterface;
	using RENSAREN.Client.Interfaces.UserInterface.ScrollItemsPanel;
	using RENSAREN.Client.Interfaces.UserInterface.Paging;
	using RENSAREN.Client.UserInterface.Animations;
	using UnityEngine;
	using Dalvevio.Unity.Audio;
	using Dalvevio.Unity.AudioController;

	public class ScrollItemsPanelLogic : AParsedUserInterfaceBase, IScrollItemsPanel {

		private readonly BindingRepository mBindings = new BindingRepository();
		private AnimationRepository mAnimations;

		#region parsed elements

		public ILogicPanel ScrollItemsPanel { get; private set; }
		public ILogicGrid LayoutGrid { get; private set; }
		public ILogicTweener IntroTween { get; private set; }
		public ILogicTweener OutroTween { get; private set; }
		public ILogicTweener PreviousTweenHide { get; private set; }
		public ILogicTweener PreviousTweenShow { get; private set; }
		public ILogicTweener NextTweenHide { get; private set; }
		public ILogicTweener NextTweenShow { get; private set; }
		#endregion

		/// <summary>
		/// source is optional and defaults to null.
		/// </summary>
		public ScrollItemsPanelLogic(AssetBundle source = null)
			: base("UserInterface/MetaUI/Panels/ScrollItemsPanel",
				   source) {
			CreateLogicInstances();
		}

		/// <summary>
		/// The root panel has a null parent and becomes Panel. The grid and each of the six
		/// tweeners are registered in LogicElementList and attached to the root's Children.
		/// </summary>
		private void CreateLogicInstances() {
			LogicElementList = new List<ILogicElement>();

			ScrollItemsPanel = new LogicPanel(null, "/ScrollItemsPanel/ScrollItemsPanel");

			Panel = ScrollItemsPanel;


			LayoutGrid = new LogicGrid(ScrollItemsPanel, "/ScrollItemsPanel/LayoutGrid");
			LogicElementList.Add(LayoutGrid);
			ScrollItemsPanel.Children.Add(LayoutGrid);


			IntroTween = new LogicTweener(ScrollItemsPanel, "/ScrollItemsPanel/IntroTween");
			LogicElementList.Add(IntroTween);
			ScrollItemsPanel.Children.Add(IntroTween);

			OutroTween = new LogicTweener(ScrollItemsPanel, "/ScrollItemsPanel/OutroTween");
			LogicElementList.Add(OutroTween);
			ScrollItemsPanel.Children.Add(OutroTween);

			PreviousTweenHide = new LogicTweener(ScrollItemsPanel, "/ScrollItemsPanel/PreviousTweenHide");
			LogicElementList.Add(PreviousTweenHide);
			ScrollItemsPanel.Children.Add(PreviousTweenHide);

			PreviousTweenShow = new LogicTweener(ScrollItemsPanel, "/ScrollItemsPanel/PreviousTweenShow");
			LogicElementList.Add(PreviousTweenShow);
			ScrollItemsPanel.Children.Add(PreviousTweenShow);

			NextTweenHide = new LogicTweener(ScrollItemsPanel, "/ScrollItemsPanel/NextTweenHide");
			LogicElementList.Add(NextTweenHide);
			ScrollItemsPanel.Children.Add(NextTweenHide);

			NextTweenShow = new LogicTweener(ScrollItemsPanel, "/ScrollItemsPanel/NextTweenShow");
			LogicElementList.Add(NextTweenShow);
			ScrollItemsPanel.Children.Add(NextTweenShow);
		}

		/// <summary>
		/// Left empty: no element needs linking after parsing.
		/// </summary>
		protected override void InitializeLogicClass() {
		}

		/// <summary>
		/// changeContentPrevious and changeContentNext act as press flags. Each chain fires when
		/// its flag is true and sets it back to false, so a later press can set it true again.
		/// pagingButtonsEnabled stays false from before the hide tween until after the show tween.
		/// </summary>
		public void SetData<T>(IPagingViewModel<T> pagingViewModel, IObservableVariable<bool> pagingButtonsEnabled, IObservableVariable<bool> changeContentPrevious, IObservableVariable<bool> changeContentNext, IUIContext uiContext) {
			// Example of a previous press: the sound plays, the flag is cleared and the buttons
			// are disabled. PreviousTweenHide runs, pagingViewModel.Previous changes the page,
			// PreviousTweenShow runs, and the buttons are enabled. The next chain does the same
			// with the Next tweeners and Next.
			mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);

			// Trigger actions and animations for pressing the previous button
			mAnimations.TriggerOn(changeContentPrevious, prev => prev)
				.Do(() => SoundManager.PlaySound("Sound/UI/Switch_Info_Content_Right_0000", AudioChannel.ChannelType.Effects))
				.Do(() => changeContentPrevious.Value = false)
				.Do(() => pagingButtonsEnabled.Value = false)
				.Tween(PreviousTweenHide)
				.Do(pagingViewModel.Previous)
				.Tween(PreviousTweenShow)
				.Do(() => pagingButtonsEnabled.Value = true);

			// Trigger actions and animations for pressing the next button
			mAnimations.TriggerOn(changeContentNext, next => next)
				.Do(() => SoundManager.PlaySound("Sound/UI/Switch_Info_Content_Right_0000", AudioChannel.ChannelType.Effects))
				.Do(() => changeContentNext.Value = false)
				.Do(() => pagingButtonsEnabled.Value = false)
				.Tween(NextTweenHide)
				.Do(pagingViewModel.Next)
				.Tween(NextTweenShow)
				.Do(() => pagingButtonsEnabled.Value = true);

			// Starts the bindings, then the animation triggers registered above.
			mBindings.Initialize();

			mAnimations.Initialize();
		}

		public override void Dispose() {
			// mAnimations exists only once SetData has run, hence the null check.
			if (mAnimations != null)
				mAnimations.Dispose();
			mBindings.Dispose();
			base.Dispose();
		}
	}
}
