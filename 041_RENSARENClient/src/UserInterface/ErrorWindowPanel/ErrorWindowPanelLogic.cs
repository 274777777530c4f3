/*
 * Builds the logic-side model of the error window prefab: a root panel that holds a border sprite,
 * an OK button and a message label, anchored at the center of a logic root. Clicking OK ends the
 * session. On the two web player platforms it calls the page's reload function; elsewhere it quits
 * the application, or only logs a warning when running in the editor.
 */
using System;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using RENSAREN.Client.Interfaces.UserInterface.ErrorWindowPanel;
using RENSAREN.Core.Compability.Logging;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.ErrorWindowPanel
{
	public class ErrorWindowPanelLogic : AParsedUserInterfaceBase, IErrorWindowPanel
	{
		private readonly ILogicRoot mLogicRoot;

		public ILogicPanel ErrorWindowPanel { get; private set; }

		public ILogicSprite BackgroundBorder { get; private set; }
		public ILogicButton OKButton { get; private set; }
		public ILogicLabel MessageLabel { get; private set; }

		public ErrorWindowPanelLogic( AssetBundle source ) : base( "GUI/Prefabs/ErrorWindow_UI_Prefab", source )
		{
			CreateLogicInstances();
		}

		private void CreateLogicInstances()
		{
			// Each child element is registered in two places: in LogicElementList and in the root
			// panel's Children. The root panel is also passed to it as its parent.
			LogicElementList = new System.Collections.Generic.List<ILogicElement>();

			ErrorWindowPanel = new LogicPanel( null, "/ErrorWindowPanel/ErrorWindowPanel" );
			LogicElementList.Add( ErrorWindowPanel );

			BackgroundBorder = new LogicSprite( ErrorWindowPanel, "/ErrorWindowPanel/BackgroundBorder" );
			LogicElementList.Add( BackgroundBorder );
		    ErrorWindowPanel.Children.Add(BackgroundBorder);

            OKButton = new LogicButton(ErrorWindowPanel, "/ErrorWindowPanel/OKButton");
            LogicElementList.Add(OKButton);
            ErrorWindowPanel.Children.Add(OKButton);

            MessageLabel = new LogicLabel( ErrorWindowPanel, "/ErrorWindowPanel/MessageLabel" );
			LogicElementList.Add( MessageLabel );
            ErrorWindowPanel.Children.Add(MessageLabel);
		}

		/// <summary>
		/// The cast selects the AssetBundle overload, since a bare null would match both
		/// constructors. The chained constructor creates the elements first, so they exist before
		/// the panel is attached to the center anchor with zero offsets.
		/// </summary>
		public ErrorWindowPanelLogic( ILogicRoot logicRoot ) : this( (AssetBundle)null )
		{
			mLogicRoot = logicRoot;
			mLogicRoot.AttachPanelToAnchor( this, mLogicRoot.CreateAnchor( UIAnchor.Side.Center, Vector2.zero, null, Vector2.zero ) );
		}

		protected override void InitializeLogicClass()
		{
			OKButton.OnClick += OnOKButtonClick;
		}

		private void OnOKButtonClick( object sender, EventArgs args )
		{
			switch(Application.platform)
			{
				case RuntimePlatform.OSXWebPlayer:
				case RuntimePlatform.WindowsWebPlayer:
					Application.ExternalCall("reload");
					break;
				default:
					// Application.Quit has no effect in the editor, so only a warning is logged
					// there.
					if(Application.isEditor)
					{
						Logger.Warning("Restarting or quitting application not possible in editor mode!");
					}
					else
					{
						Application.Quit();
					}
					break;
			}
		}
	}
}
