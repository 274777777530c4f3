/*
 * Builds the logic objects for a faction panel, made of an icon texture and a text label, and
 * fills them from the faction of a character or a ship. The constructor calls
 * CreateLogicInstances. That method makes the root panel, sets it as Panel, and adds the Icon and
 * Text children to both LogicElementList and Children. Both SetData overloads take the Icon and
 * Name from the faction and pass them to InitializeBindings. That method binds each value once and
 * then initializes the bindings.
 */
using System.Collections.Generic;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.LocalizationManagment;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.InfoFactiontPanel
{
	/// <summary>
	/// Represents the logic component for <c>MetaUI/Panels/InfoFactiontPanel</c> user interface.
	/// </summary>
	public class InfoFactiontPanelLogic : AParsedUserInterfaceBase, RENSAREN.Client.Interfaces.UserInterface.InfoFactiontPanel.IInfoFactiontPanel
	{
		#region Fields

		/// <summary>
		/// Holds the one-time bindings that InitializeBindings creates.
		/// </summary>
		private readonly BindingRepository mBindings = new BindingRepository();

		#endregion

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the InfoFactiontPanelLogic class.
		/// </summary>
		/// <param name="source">The AssetBundle.</param>
		public InfoFactiontPanelLogic(AssetBundle source)
			: base("UserInterface/MetaUI/Panels/InfoFactiontPanel", source)
		{
			CreateLogicInstances();
		}

		#endregion

		#region Methods

		private void CreateLogicInstances()
		{
			LogicElementList = new List<Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicElement>();
			this.InfoFactiontPanel = new LogicPanel(null, "/InfoFactiontPanel/InfoFactiontPanel");
			Panel = this.InfoFactiontPanel;
			Icon = new LogicSimpleTexture(this.InfoFactiontPanel, "/InfoFactiontPanel/Icon");
			LogicElementList.Add(Icon);
			this.InfoFactiontPanel.Children.Add(Icon);
			Text = new LogicLabel(this.InfoFactiontPanel, "/InfoFactiontPanel/Text");
			LogicElementList.Add(Text);
			this.InfoFactiontPanel.Children.Add(Text);
		}

		/// <summary>
		/// No initilization logic is necessary.
		/// </summary>
		protected override void InitializeLogicClass()
		{
		}

		#endregion

		#region IInfoFactiontPanel Implementation
		
		public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicPanel InfoFactiontPanel { get; private set; }

		public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicSimpleTexture Icon { get; private set; }

		public Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicLabel Text { get; private set; }
		
		public void SetData(ICharacterContentViewModel character)
		{
			// Faction is read without a check, so a null character or Faction throws before any
			// binding is made.
			InitializeBindings(character.Faction.Icon, character.Faction.Name);
		}

		public void SetData(IShipContentViewModel ship)
		{
			// Does the same for a ship, with the same null behaviour on ship and Faction.
			InitializeBindings(ship.Faction.Icon, ship.Faction.Name);
		}

		/// <summary>
		/// Both overloads share this method, so the two kinds of view model fill the panel in the
		/// same way.
		/// </summary>
		private void InitializeBindings(string icon, string name)
		{
			// The icon string is bound once to the texture of Icon, and IconPathes.Button is
			// passed as an extra argument.
			mBindings.BindOnce(icon, UserInterface.Utilities.Image.Texture(Icon), UserInterface.Utilities.IconPathes.Button);
			// The faction name t is translated first. The result is then passed as the argument
			// when translating the "InfoFactionPanel_FactionName" key, which gives
			// TranslateText(key, TranslateText(t)).
			mBindings.BindOnce(name, UserInterface.Utilities.Element.Text(Text), t => LocalizationManager.Instance.TranslateText("InfoFactionPanel_FactionName", LocalizationManager.Instance.TranslateText(t)));
			mBindings.Initialize();
		}

		#endregion
	}
}
