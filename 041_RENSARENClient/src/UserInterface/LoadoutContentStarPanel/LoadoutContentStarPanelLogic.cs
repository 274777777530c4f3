/*
 * Builds a small panel with a background sprite and a star sprite from an asset bundle layout,
 * then tints both by whether a skin is owned. The constructor creates the logic elements and hangs
 * them under the panel. SetData must then be called with a view model and UI context, which binds
 * the owned flag to color pairs. Dispose releases those bindings before the base teardown.
 */
using System.Collections.Generic;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.LoadoutContentStarPanel;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using RENSAREN.Client.UserInterface.Utilities;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.LoadoutContentStarPanel
{
	public class LoadoutContentStarPanelLogic : AParsedUserInterfaceBase, ILoadoutContentStarPanel
	{
		/// <summary>
		/// Holds every binding made in SetData so Dispose can release them together.
		/// </summary>
		private readonly BindingRepository mBindings = new BindingRepository();
		private IUIContext mUiContext;

		public LoadoutContentStarPanelLogic(AssetBundle source) : base("UserInterface/MetaUI/Panels/LoadoutContentStarPanel", source)
		{
			CreateLogicInstances();
		}

		public ILogicPanel LoadoutContentStarPanel { get; private set; }
		public ILogicSprite Star01Background { get; private set; }
		public ILogicSprite Star01 { get; private set; }

		private void CreateLogicInstances()
		{
			LogicElementList = new List<ILogicElement>();
			LoadoutContentStarPanel = new LogicPanel(null, "/LoadoutContentStarPanel/LoadoutContentStarPanel");

			// Exposes the same panel object through the base class's Panel property.
			Panel = LoadoutContentStarPanel;

			Star01Background = new LogicSprite(LoadoutContentStarPanel, "/LoadoutContentStarPanel/Star01Background");
			LogicElementList.Add(Star01Background);
			LoadoutContentStarPanel.Children.Add(Star01Background);
			Star01 = new LogicSprite(LoadoutContentStarPanel, "/LoadoutContentStarPanel/Star01");
			LogicElementList.Add(Star01);
			LoadoutContentStarPanel.Children.Add(Star01);
		}

		public override void Dispose()
		{
			mBindings.Dispose();
			base.Dispose();
		}

		protected override void InitializeLogicClass()
		{
		}

		/// <summary>
		/// Each color getter below reads the current config when SetData passes it as an argument,
		/// so the colors in use are the ones read at that call.
		/// </summary>
		private Color ColorActive
		{
			get { return mUiContext.Config.ProgressStarActive.ToUnity(); }
		}

		private Color ColorInactive
		{
			get { return mUiContext.Config.LeagueDefaultFontColor.ToUnity(); }
		}

		private Color StarActive
		{
			get { return Color.white; }
		}

		private Color StarInactive
		{
			get { return mUiContext.Config.ButtonDisabledColor.ToUnity(); }
		}

		public void SetData(ISkinContentViewModel skinContentViewModel, IUIContext uiContext)
		{
			// Must be set before the Bind calls, because the color properties read
			// mUiContext.Config.
			mUiContext = uiContext;

			mBindings.Bind(skinContentViewModel.IsOwnedLateUpdate, Helper.Alternate(Element.Color(Star01Background), ColorActive, ColorInactive));
			mBindings.Bind(skinContentViewModel.IsOwnedLateUpdate, Helper.Alternate(Element.Color(Star01), StarActive, StarInactive));

			mBindings.Initialize();
		}
	}
}
