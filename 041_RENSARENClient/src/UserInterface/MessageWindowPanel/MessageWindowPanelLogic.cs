/*
 * Builds the logic model of the message window prefab, a root panel holding one label, and anchors
 * it at the center of a logic root the same way the error window is anchored. ShowMessage writes
 * the given text into the label and then shows the panel.
 */
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.MessageWindowPanel;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.MessageWindowPanel
{
	public class MessageWindowPanelLogic : AParsedUserInterfaceBase, IMessageWindowPanel, IMessageView
	{
		private readonly ILogicRoot mLogicRoot;

		public ILogicPanel MessageWindowPanel { get; private set; }

		public ILogicLabel MessageLabel { get; private set; }

		public MessageWindowPanelLogic( AssetBundle source ) : base( "GUI/Prefabs/MessageWindow_UI_Prefab", source )
		{
			CreateLogicInstances();
		}

		private void CreateLogicInstances()
		{
			LogicElementList = new System.Collections.Generic.List<ILogicElement>();

			MessageWindowPanel = new LogicPanel( null, "/MessageWindowPanel/MessageWindowPanel" );
			// The root panel goes to the inherited Panel member instead of LogicElementList, so
			// that list holds only the label.
			Panel = MessageWindowPanel;

			MessageLabel = new LogicLabel( MessageWindowPanel, "/MessageWindowPanel/MessageLabel" );
			LogicElementList.Add( MessageLabel );
			MessageWindowPanel.Children.Add(MessageLabel);
		}

		public MessageWindowPanelLogic( ILogicRoot logicRoot ) : this( (AssetBundle)null )
		{
			mLogicRoot = logicRoot;
			mLogicRoot.AttachPanelToAnchor( this, mLogicRoot.CreateAnchor( UIAnchor.Side.Center, Vector2.zero, null, Vector2.zero ) );
		}

		/// <summary>
		/// There is nothing to wire up here, because the window has no buttons or other controls.
		/// </summary>
		protected override void InitializeLogicClass()
		{
		}

		public void ShowMessage( string message )
		{
			MessageLabel.Text = message;
			Show();
		}
	}
}
