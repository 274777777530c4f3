/*
 * Shows a name from a combat player view model in a panel whose visibility follows an observable
 * flag. The constructor passes the layout path and asset bundle to the base class, then builds a
 * root panel with one label child. SetData binds the visibility, copies the name into the label
 * and initializes the bindings. Dispose releases those bindings before the base teardown.
 */
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ContentProvider;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface.OwnNamePanel;
using RENSAREN.Client.Interfaces.ViewModels.CombatUi;
using System.Collections.Generic;
using UnityEngine;
using RENSAREN.Client.UserInterface.Utilities;

namespace RENSAREN.Client.UserInterface.OwnNamePanel
{
	public class OwnNamePanelLogic : AParsedUserInterfaceBase, IOwnNamePanel
	{

		#region Constructors

		public OwnNamePanelLogic(AssetBundle source = null)
			: base("UserInterface/CombatUI/Panels/OwnNamePanel", source)
		{
			CreateLogicInstances();
		}

		#endregion

		#region LogicElementAccess

		/// <summary>
		/// LogicElementList is replaced, not appended to, so it ends up holding only the Name
		/// label; the root panel is exposed through Panel instead.
		/// </summary>
		private void CreateLogicInstances()
		{
			LogicElementList = new List<ILogicElement>();

			OwnNamePanel = new LogicPanel(null, @"/OwnNamePanel/OwnNamePanel");
			Panel = OwnNamePanel;
			Name = new LogicLabel(OwnNamePanel, @"/OwnNamePanel/Name");
			LogicElementList.Add(Name);
			OwnNamePanel.Children.Add(Name);
		}

		public ILogicPanel OwnNamePanel { get; private set; }

		public ILogicLabel Name { get; private set; }

		#endregion

		#region IDisposable

		public override void Dispose()
		{
			// The bindings target this panel, so they are released before the base class tears it
			// down.
			mBindings.Dispose();
			base.Dispose();
		}

		#endregion

		#region AParsedUserInterfaceBase

		protected override void InitializeLogicClass()
		{

		}

		#endregion

		readonly BindingRepository mBindings = new BindingRepository();

		public void SetData(IObservableValue<bool> isVisible, ICombatPlayerViewModel info)
		{
			mBindings.Bind(isVisible, Utilities.Panel.Visible(this));
			// The name is assigned once rather than bound, so later changes to info.Name do not
			// reach the label.
			Name.Text = info.Name;

			// Called after every Bind so that the repository is initialized with the complete set
			// of bindings.
			mBindings.Initialize();
		}
	}
}
