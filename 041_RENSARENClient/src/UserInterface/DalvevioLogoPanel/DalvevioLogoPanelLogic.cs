/*
 * Wraps the logo panel prefab loaded from an asset bundle, exposing its root panel and a single
 * texture element. The constructor builds the wrappers by hierarchy path, and initialization adds
 * nothing further.
 */
namespace RENSAREN.Client.UserInterface.DalvevioLogoPanel
{
	using UnityEngine;
	using RENSAREN.Client.Interfaces.UserInterface.DalvevioLogoPanel;	

	public class DalvevioLogoPanelLogic : Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI.AParsedUserInterfaceBase, IDalvevioLogoPanel
	{
		public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicPanel DalvevioLogoPanel { get; private set; }
		public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicSimpleTexture Texture { get; private set; }

		public DalvevioLogoPanelLogic(AssetBundle source) 
			: base("UserInterface/MetaUI/Panels/DalvevioLogoPanel", source)
		{
			this.CreateLogicInstances();
		}

		/// <summary>
		/// The texture is listed in LogicElementList and parented under the root. The root is only
		/// assigned to Panel.
		/// </summary>
		private void CreateLogicInstances()
		{
			this.LogicElementList = new System.Collections.Generic.List<Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicElement>();
			this.DalvevioLogoPanel = new Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements.LogicPanel(null, "/DalvevioLogoPanel/DalvevioLogoPanel");
			this.Panel = this.DalvevioLogoPanel;
			this.Texture = new Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements.LogicSimpleTexture(this.DalvevioLogoPanel, "/DalvevioLogoPanel/Texture");
			this.LogicElementList.Add(this.Texture);
			this.DalvevioLogoPanel.Children.Add(this.Texture);
		}

		/// <summary>
		/// Left empty because this panel has no state to set up beyond what the constructor
		/// created.
		/// </summary>
		protected override void InitializeLogicClass()
		{
		}
	}
}
