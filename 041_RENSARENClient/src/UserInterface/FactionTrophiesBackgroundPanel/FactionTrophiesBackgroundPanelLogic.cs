/*
 * Constructs the panel from its resource path and an optional asset bundle, then creates its logic
 * elements.
 */
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Client.Interfaces.UserInterface;
using Dalvevio.Unity.NGUI.DataBinding;
namespace RENSAREN.Client.UserInterface.FactionTrophiesBackgroundPanel {
	/// <summary>
	/// This file contains custom logic code.
	/// </summary>
	public partial class FactionTrophiesBackgroundPanelLogic : Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI.AParsedUserInterfaceBase, RENSAREN.Client.Interfaces.UserInterface.FactionTrophiesBackgroundPanel.IFactionTrophiesBackgroundPanel {
		/// <summary>
		/// Created with the object, so SetData and Dispose can use it without a null check.
		/// </summary>
		private readonly Dalvevio.Unity.NGUI.DataBinding.BindingRepository mBindings = new Dalvevio.Unity.NGUI.DataBinding.BindingRepository();
		
		public FactionTrophiesBackgroundPanelLogic( UnityEngine.AssetBundle source = null ) : base( "UserInterface/MetaUI/Panels/FactionTrophiesBackgroundPanel" , source) {
			// Runs after the base constructor, so the panel and its tweeners exist as soon as
			// construction returns.
			CreateLogicInstances( );
		}
	}
}
