/*
 * Builds the logic-side wrappers for a scrollable panel that lists hard-currency packages, each
 * element tied to a path in the loaded UI asset, and fills its grid from a view model. The
 * constructor creates the root panel, three tweeners and the grid. SetData must then be called
 * with the view model and UI context: it registers a template that creates and disposes one entry
 * per package, binds the show and hide animations, and only then initializes both repositories.
 * Dispose releases the animations only if SetData has created them.
 */
using System.Collections.Generic;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.ScrollHardCurrencyPanel;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.HardCurrency;
using RENSAREN.Client.UserInterface.Animations;
using RENSAREN.Client.UserInterface.ContentHardCurrencyButtonPanel;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.ScrollHardCurrencyPanel
{
	public class ScrollHardCurrencyPanelLogic : AParsedUserInterfaceBase, IScrollHardCurrencyPanel
	{
		/// <summary>
		/// Created with the object so Dispose can always release it, while mAnimations stays null
		/// until SetData runs.
		/// </summary>
		private readonly BindingRepository mBindings = new BindingRepository();
		private AnimationRepository mAnimations;

		public ILogicPanel ScrollHardCurrencyPanel { get; private set; }
		public ILogicTweener IntroTween { get; private set; }
		public ILogicTweener OutroTween { get; private set; }
		public ILogicGrid ContentTable { get; private set; }
		public ILogicTweener IntroAlphaTween { get; private set; }

		public ScrollHardCurrencyPanelLogic(AssetBundle source)
			: base("UserInterface/MetaUI/Panels/ScrollHardCurrencyPanel", source)
		{
			CreateLogicInstances();
		}

		private void CreateLogicInstances()
		{
			// Each child is added both to the root panel's Children and to this list; the root
			// panel itself is not listed but becomes Panel.
			LogicElementList = new List<ILogicElement>();
			
			// The root has a null parent, and every child receives the root as its parent.
			ScrollHardCurrencyPanel = new LogicPanel(
				null,
				"/ScrollHardCurrencyPanel/ScrollHardCurrencyPanel");
			
			Panel = ScrollHardCurrencyPanel;
			ScrollHardCurrencyPanel.Children.Add(
			IntroTween = new LogicTweener(
				ScrollHardCurrencyPanel,
				"/ScrollHardCurrencyPanel/IntroTween"));
			LogicElementList.Add(IntroTween);
			ScrollHardCurrencyPanel.Children.Add(
			OutroTween = new LogicTweener(
				ScrollHardCurrencyPanel,
				"/ScrollHardCurrencyPanel/OutroTween"));
			LogicElementList.Add(OutroTween);
			ScrollHardCurrencyPanel.Children.Add(
			ContentTable = new LogicGrid(
				ScrollHardCurrencyPanel,
				"/ScrollHardCurrencyPanel/ContentTable"));
			LogicElementList.Add(ContentTable);
			ScrollHardCurrencyPanel.Children.Add(
			IntroAlphaTween = new LogicTweener(
				ScrollHardCurrencyPanel,
				"/ScrollHardCurrencyPanel/IntroAlphaTween"));
			LogicElementList.Add(IntroAlphaTween);
		}

		#region overrides

		public override void Dispose()
		{
			// Needed because the panel may be disposed without SetData ever being called.
			if (mAnimations != null)
				mAnimations.Dispose();

			mBindings.Dispose();
			// The base runs last, after this class has released its own repositories.
			base.Dispose();
		}

		protected override void InitializeLogicClass() {}

		public void SetData(
			IHardCurrencyShopViewModel viewModel,
			IUIContext uiContext)
		{
            mAnimations = new AnimationRepository(uiContext.UpdateDispatcher);

            // CreatePackageEntry and DisposeEntry are handed over as the create and dispose
            // callbacks for the items of viewModel.Packages.
            mBindings
                .Template(
                    viewModel.Packages,
                    CreatePackageEntry,
                    DisposeEntry);

		    // The intro and outro tweeners are bound together with a show sound and a hide sound.
		    mAnimations.BindBasicShowHideAnimation("Sound/UI/Show_Dialogue_0001", "Sound/UI/Hide_Dialogue_0000",
		        IntroTween, OutroTween, this);

            // On top of the basic intro and outro, showing this panel also runs the alpha tween.
            mAnimations
                .OnShow(this)
                .Tween(IntroAlphaTween);

			// Both repositories are initialized only after every binding and animation is
			// configured, bindings first.
			mBindings.Initialize();
		    mAnimations.Initialize();
		}

		private void DisposeEntry(IUserInterfaceBase ui)
		{
			// The entry leaves the grid before it is disposed, so the grid never keeps a disposed
			// child.
			ContentTable.Remove(ui);
			ui.Dispose();
		}

		private IUserInterfaceBase CreatePackageEntry(
			IHardCurrencyPackageViewModel package,
			object context)
		{
            // Runs once for every entry that is created, not once per SetData call.
            IntroAlphaTween.Play(false);

			var entry = new ContentHardCurrencyButtonPanelLogic(null);
			// The entry is put into the grid before its data is set, and the grid is repositioned
			// after each addition, so five packages give five repositions.
			ContentTable.Add(entry);
			entry.SetData(package);

			ContentTable.Reposition();

			return entry;
		}

		#endregion
	}
}
