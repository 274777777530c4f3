/*
 * Builds a scene that puts a black screen panel and the disconnect panel on centered anchors, plus
 * a third anchor that gets no panel. The constructor creates each anchor through the logic root,
 * attaches the matching panel, resets its z position to 0 and then calls an empty InitializeLogic.
 * Panels and Anchors yield these objects in creation order for the base scene, and SetData
 * forwards the view model to the disconnect panel.
 */
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.Wrapper;
using RENSAREN.Client.Interfaces.UserInterface.BlackScreenPanelL5;
using RENSAREN.Client.Interfaces.UserInterface.PlayerDisconnectPanel;
using RENSAREN.Client.Interfaces.UserInterface.PlayerDisconnectScene;
using RENSAREN.Client.Interfaces.ViewModels;
using RENSAREN.Client.UserInterface.BlackScreenPanelL5;
using RENSAREN.Client.UserInterface.PlayerDisconnectPanel;
using System.Collections.Generic;
using UnityEngine;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;

namespace RENSAREN.Client.UserInterface.PlayerDisconnectScene
{
	public class PlayerDisconnectSceneLogic : ABaseUserInterfaceScene, IPlayerDisconnectScene
	{

		#region Anchor/Panel Accesses
		public IAnchorWrapper Anchor_BlackScreen0 { get; private set; }
		public IAnchorWrapper Anchor_PlayerDisconnect1 { get; private set; }
		public IAnchorWrapper Background2 { get; private set; }
		public IBlackScreenPanelL5 BlackScreenPanelL5 { get; private set; }
		public IPlayerDisconnectPanel PlayerDisconnectPanel { get; private set; }

		/// <summary>
		/// As an iterator, this reads the properties again on each enumeration rather than
		/// returning a stored list.
		/// </summary>
		public override IEnumerable<IUserInterfaceBase> Panels
		{
			get
			{
				yield return BlackScreenPanelL5;
				yield return PlayerDisconnectPanel;
			}
		}

		public override IEnumerable<IAnchorWrapper> Anchors
		{
			get
			{
				yield return Anchor_BlackScreen0;
				yield return Anchor_PlayerDisconnect1;
				yield return Background2;
			}
		}

		#endregion

		#region Constructors

		/// <summary>
		/// Builds the default panels, passing null as their asset source, and then chains to the
		/// injecting constructor.
		/// </summary>
		public PlayerDisconnectSceneLogic(ILogicRoot logicRoot) : this(logicRoot, new BlackScreenPanelL5Logic(null), new PlayerDisconnectPanelLogic(null))
		{

		}

		/// <summary>
		/// Taking the panels as parameters lets callers supply their own implementations instead of
		/// the defaults.
		/// </summary>
		public PlayerDisconnectSceneLogic(ILogicRoot logicRoot, IBlackScreenPanelL5 blackscreenpanell5, IPlayerDisconnectPanel playerdisconnectpanel) : base(logicRoot)
		{
			Anchor_BlackScreen0 = logicRoot.CreateAnchor("Anchor_BlackScreen0", UIAnchor.Side.Center, new Vector2(0.0f, 0.0f), new Vector2(0.0f, 0.0f));
			BlackScreenPanelL5 = blackscreenpanell5;
			logicRoot.AttachPanelToAnchor(BlackScreenPanelL5, Anchor_BlackScreen0);
			// Only z is set to 0 after attaching; x and y keep whatever values they had after
			// AttachPanelToAnchor.
			BlackScreenPanelL5.Position = new Vector3(BlackScreenPanelL5.Position.x, BlackScreenPanelL5.Position.y, 0.0f);
			Anchor_PlayerDisconnect1 = logicRoot.CreateAnchor("Anchor_PlayerDisconnect1", UIAnchor.Side.Center, new Vector2(0.0f, 0.0f), new Vector2(0.0f, 0.0f));
			PlayerDisconnectPanel = playerdisconnectpanel;
			logicRoot.AttachPanelToAnchor(PlayerDisconnectPanel, Anchor_PlayerDisconnect1);
			PlayerDisconnectPanel.Position = new Vector3(PlayerDisconnectPanel.Position.x, PlayerDisconnectPanel.Position.y, 0.0f);
			// This anchor is created and listed in Anchors, but no panel is attached to it.
			Background2 = logicRoot.CreateAnchor("Background2", UIAnchor.Side.Center, new Vector2(0.0f, 0.0f), new Vector2(0.0f, 0.0f));
			InitializeLogic();
		}

		#endregion

		#region SceneSpecific

		private void InitializeLogic()
		{

		}
		#endregion

		#region Data Injection

		public void SetData(IPlayerDisconnectViewModel playerDisconnectViewModel)
		{
			// With the default constructor, the receiving panel is a PlayerDisconnectPanelLogic,
			// whose Dispose also disposes this view model.
			PlayerDisconnectPanel.SetData(playerDisconnectViewModel);
		}

		#endregion
	}
}
