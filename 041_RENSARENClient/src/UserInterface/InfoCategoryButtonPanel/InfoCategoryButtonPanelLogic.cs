/*
 * Builds the logic objects for a toggle button panel and wires them to data supplied by the
 * caller. The constructor passes the resource path and asset bundle to the base and then runs
 * CreateLogicInstances. That method creates the root panel and its scale group, checkbox and icon
 * sprite, and registers each child in both LogicElementList and the panel's Children. SetData
 * attaches a click handler and an observable flag to the checkbox and sets the icon's sprite
 * before it initializes the bindings. Dispose releases those bindings before the base disposal
 * runs.
 */
using System;
using System.Collections.Generic;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.NGUI.DataBinding;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.InfoCategoryButtonPanel
{
	/// <summary>
	/// Represents the logic component for <c>MetaUI/Panels/InfoCategoryButtonPanel</c> user interface.
	/// </summary>
	public class InfoCategoryButtonPanelLogic : AParsedUserInterfaceBase, RENSAREN.Client.Interfaces.UserInterface.InfoCategoryButtonPanel.IInfoCategoryButtonPanel
	{
		#region Fields

		/// <summary>
		/// Collects the click and value bindings that SetData creates, so that Dispose can release
		/// them together.
		/// </summary>
		private readonly BindingRepository mBindings = new BindingRepository();

		#endregion

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the InfoCategoryButtonPanelLogic class.
		/// </summary>
		/// <param name="source">The AssetBundle.</param>
		public InfoCategoryButtonPanelLogic(AssetBundle source)
			: base("UserInterface/MetaUI/Panels/InfoCategoryButtonPanel", source)
		{
			// CreateLogicInstances must run here: SetData uses ToggleButton and Icon, which are
			// null until it has run.
			CreateLogicInstances();
		}

		#endregion

		#region Methods

		private void CreateLogicInstances()
		{
			LogicElementList = new List<Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicElement>();
			// The root has a null parent and also becomes the base's Panel. Each child is passed
			// this root as its parent, even when its path runs through ScaleGroup.
			this.InfoCategoryButtonPanel = new LogicPanel(null, "/InfoCategoryButtonPanel/InfoCategoryButtonPanel");
			Panel = this.InfoCategoryButtonPanel;
			ScaleGroup = new LogicGameObject(this.InfoCategoryButtonPanel, "/InfoCategoryButtonPanel/ScaleGroup");
			LogicElementList.Add(ScaleGroup);
			this.InfoCategoryButtonPanel.Children.Add(ScaleGroup);
			ToggleButton = new LogicCheckbox(this.InfoCategoryButtonPanel, "/InfoCategoryButtonPanel/ScaleGroup/ToggleButton");
			LogicElementList.Add(ToggleButton);
			this.InfoCategoryButtonPanel.Children.Add(ToggleButton);
			Icon = new LogicSprite(this.InfoCategoryButtonPanel, "/InfoCategoryButtonPanel/ScaleGroup/Icon");
			LogicElementList.Add(Icon);
			this.InfoCategoryButtonPanel.Children.Add(Icon);
		}

		public override void Dispose()
		{
			// The bindings are disposed first, and only then is base.Dispose called.
			mBindings.Dispose();
			base.Dispose();
		}

		/// <summary>
		/// No initilization logic is necessary.
		/// </summary>
		protected override void InitializeLogicClass()
		{
		}

		#endregion

		#region IInfoCategoryButtonPanel Implementation
		
		public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicPanel InfoCategoryButtonPanel { get; private set; }

		public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicGameObject ScaleGroup { get; private set; }

		public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicCheckbox ToggleButton { get; private set; }

		public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicSprite Icon { get; private set; }
		
		/// <summary>
		/// The icon text is used as a sprite name, and isActive is bound to the checkbox's value.
		/// </summary>
		public void SetData(string icon, Action onClick, IObservableValue<bool> isActive)
		{
			mBindings.Click(ToggleButton, onClick);
			mBindings.Bind(isActive, UserInterface.Utilities.Checkbox.Value(ToggleButton));
			Icon.SpriteName = icon;
			// This call follows the SpriteName assignment, so the sprite is sized to the new
			// sprite and not to the previous one.
			Icon.MakePixelPerfect();
			// Initialize runs only after every binding above has been registered.
			mBindings.Initialize();
		}

		#endregion
	}
}
