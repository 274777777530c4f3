#region

using System;
using System.Collections.Generic;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.NGUI.Extensions;
using Dalvevio.Unity.NGUI.DataBinding;
using UnityEngine;
using RENSAREN.Client.Interfaces.UserInterface.MissionEndScreenPanel;
using RENSAREN.Client.Interfaces.APlayLibraries.Containment;
using RENSAREN.Client.Interfaces.UserInterface.MissionEndScreen;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Statistics;
using Dalvevio.Unity.LocalizationManagment;
using RENSAREN.Client.Mission;
using RENSAREN.Client.Interfaces.Visualization.Picker;

#endregion

namespace RENSAREN.Client.UserInterface.MissionEndScreenPanel
{
	/// <summary>
	/// Logic-Class of User-Interface 'MissionEndScreenPanel'.<br />
	/// Defines behaviour of MissionEndScreenPanel.<br />
	/// This class is the user-interfaces view-controller (http://en.wikipedia.org/wiki/Model-view-controller)<br />
	/// </summary>
	public class MissionEndScreenPanelLogic : AParsedUserInterfaceBase, IMissionEndScreenPanel
	{
		/*********************************************************************************************/
		#region (3) ELEMENT FIELDS
		private readonly ILogicRoot mLogicRoot;
		/// <summary>
		/// Its result picks the victory image in Show: true shows the blue image, false shows the
		/// red one.
		/// </summary>
		private readonly Func<ulong, bool> mMatchesPlayer;
		private readonly IMatchStatisticsProvider mMatchStatisticsProvider;
		/// <summary>
		/// This component can fire the event that the player has gone back to the matchmaking lobby.
		/// </summary>
		private readonly IMetaGameplayCommunicationAdapter mMetaGameplayCommunication;
		#endregion

		/*********************************************************************************************/
		#region (3) SELF-MADE PROPERTIES
		/// <summary>
		/// Accessor for the MissionEndScreenPanel-'MissionEndScreenPanel' which handles all MissionEndScreenPanelLogic internal actions.<br />
		/// </summary>
		public ILogicPanel MissionEndScreenPanel { get; private set; }

		/// <summary>
		/// Accessor for the MissionEndScreenPanel-'ContinueMessage' translatable text label.<br />
		/// </summary>
		public ILogicLabel ContinueMessage { get; private set; }

		/// <summary>
		/// Accessor for the MissionEndScreenPanel-'VictoryImageTeamBlue' SimpleTexture.<br />
		/// </summary>
		public ILogicSimpleTexture VictoryImageTeamBlue { get; private set; }

		/// <summary>
		/// Accessor for the MissionEndScreenPanel-'VictoryImageTeamRed' SimpleTexture.<br />
		/// </summary>
		public ILogicSimpleTexture VictoryImageTeamRed { get; private set; }

		/// <summary>
		/// Accessor for the MissionEndScreenPanel-'ConfirmButton' ImageButton.<br />
		/// </summary>
		public ILogicImageButton ConfirmButton { get; private set; }

		/*********************************************************************************************/
		#endregion

		/*********************************************************************************************/
		#region (2) PRIVATE BACK-END METHODS

		/*********************************************************************************************/
		#region (4) Constructors / Initialization / Logic start
		/// <summary>
		/// Constructor of the MissionEndScreenPanelLogic.<br />
		/// Takes an AssetBundle (given by Dalvevio.Unity-Framework) as parameter to load the user-interface from it.<br />
		/// </summary>
		public MissionEndScreenPanelLogic(AssetBundle source) : base("GUI/Prefabs/MissionEndScreenPanel_UI_Prefab", source)
		{ CreateLogicInstances(); }

		/// <summary>
		/// Creates the logic elements of the panel and registers them below the panel root.<br />
		/// </summary>
		private void CreateLogicInstances()
		{
			// The list is created here before anything else, because RegisterChild adds every
			// child to it.
			LogicElementList = new List<ILogicElement>();
			// The root panel has a null parent. It must exist before the children, since each
			// child takes it as parent and RegisterChild adds to its Children.
			MissionEndScreenPanel = new LogicPanel(null, "/MissionEndScreenPanel/MissionEndScreenPanel");
			LogicElementList.Add(MissionEndScreenPanel);
			// Each child is registered twice: once in LogicElementList and once below the panel
			// root.
			ContinueMessage = RegisterChild(new LogicLabel(MissionEndScreenPanel, "/MissionEndScreenPanel/ContinueMessage"));
			VictoryImageTeamBlue = RegisterChild(new LogicSimpleTexture(MissionEndScreenPanel, "/MissionEndScreenPanel/VictoryImageTeamBlue"));
			VictoryImageTeamRed = RegisterChild(new LogicSimpleTexture(MissionEndScreenPanel, "/MissionEndScreenPanel/VictoryImageTeamRed"));
			ConfirmButton = RegisterChild(new LogicImageButton(MissionEndScreenPanel, "/MissionEndScreenPanel/ConfirmButton"));
		}

		/// <summary>
		/// Adds the given element to the element list and to the children of the panel root.<br />
		/// </summary>
		private T RegisterChild<T>(T element) where T : ILogicElement
		{
			LogicElementList.Add(element);
			MissionEndScreenPanel.Children.Add(element);
			return element;
		}

		/// <summary>
		/// Creates the panel, stores the given dependencies and attaches the panel to a centered anchor of the logic root.<br />
		/// </summary>
		public MissionEndScreenPanelLogic(ILogicRoot logicRoot, Func<ulong, bool> matchesPlayer, IMatchStatisticsProvider matchStatisticsProvider, IMetaGameplayCommunicationAdapter metaGameplayCommunication) : this(null)
		{
			// The this(null) call has already run CreateLogicInstances, so every element exists
			// before the panel is attached below.
			mMetaGameplayCommunication = metaGameplayCommunication;
			mMatchStatisticsProvider = matchStatisticsProvider;
			mMatchesPlayer = matchesPlayer;
			mLogicRoot = logicRoot;
			// The panel is attached only after all fields are set. It uses a centered anchor with
			// zero offsets.
			mLogicRoot.AttachPanelToAnchor(this, mLogicRoot.CreateAnchor(UIAnchor.Side.Center, Vector2.zero, null, Vector2.zero));
		}
		/// <summary>
		/// Finishes all perparation steps and initializes all logic which is needed.<br />
		/// Triggered directly before the UI becomes visible.<br />
		/// </summary>
		protected override void InitializeLogicClass()
		{
			// The confirm handler is hooked here rather than in the constructor, so it is in place
			// before the panel becomes visible.
			ConfirmButton.OnClick += OnConfirmClick;
		}

		#endregion

		/*********************************************************************************************/
		#region (4) methods

		/********************************************************/
		#region (5) event handling

		//CALLBACKS
		private void OnConfirmClick(object sender, EventArgs args)
		{
			// The panel is hidden first, and only then is the leave message sent through
			// MissionInstance.Messaging.
			Hide();
			MissionInstance.Messaging.SendMessage(new LeaveMissionMessage());
		}

		#endregion

		/********************************************************/
		#region (5) logic control methods

		#endregion
		/*********************************************************************************************/
		#endregion

		/*********************************************************************************************/
		#region (4) Occuring events

		#endregion

		/*********************************************************************************************/
		#region (4) helper methods

		#endregion

		/*********************************************************************************************/
		#region (4) Instance Logic logic

		#endregion

		// private methods
		#endregion

		/*********************************************************************************************/
		#region (3) PUBLIC METHODS

		/*********************************************************************************************/
		#region (4) methods

		#endregion

		/*********************************************************************************************/
		#region (4) Occuring events

		#endregion

		/*********************************************************************************************/
		#region (4) Instance Logic logic

		#endregion

		// public methods
		#endregion

		public void Show(ulong winningTeam)
		{
			// The panel is shown before its contents are set, within the same call.
			Show();

			// The winning team id goes unchanged to the injected predicate. This panel does not
			// interpret the id itself.
			var matches = mMatchesPlayer.Invoke(winningTeam);
			ContinueMessage.Text = LocalizationManager.Instance.TranslateText("MissionEnd_ContinueMessage");
			// Exactly one of the two victory images is visible. For example, matches == true shows
			// blue and hides red.
			VictoryImageTeamBlue.Visible = matches;
			VictoryImageTeamRed.Visible = !matches;
		}
	}
}
