/*
 * Builds a league tier start screen from two panels, a black screen and a league tier start panel.
 * Each panel is attached to its own centred anchor with zero offsets, and its z position is reset
 * to 0. The three-argument constructor chains through the other two and then stores a close
 * callback and a signup callback. SetData later hands both callbacks to the league tier start
 * panel together with the signup view model.
 */
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.Wrapper;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using System.Collections.Generic;
using UnityEngine;
using System;
using RENSAREN.Client.Interfaces.UserInterface.LeagueTierStartScene;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.ViewModels.Leagues;
using RENSAREN.Client.Interfaces.UserInterface.BlackScreenPanel;
using RENSAREN.Client.Interfaces.UserInterface.LeagueTierStartPanel;
using RENSAREN.Client.UserInterface.BlackScreenPanel;
using RENSAREN.Client.UserInterface.LeagueTierStartPanel;

namespace RENSAREN.Client.UserInterface.LeagueTierStartScene
{
	/// <summary>
	/// Scene's logic.
	/// </summary>
	public class LeagueTierStartSceneLogic : ABaseUserInterfaceScene, ILeagueTierStartScene
	{
		/// <summary>
		/// Invoked with this scene when the panel asks to close; only the three-argument
		/// constructor sets it, so it stays null after the other two.
		/// </summary>
		readonly Action<ILeagueTierStartScene> mCloseCallback;
		/// <summary>
		/// Passed unchanged to the panel as its signup action; like the close callback, only the
		/// three-argument constructor sets it.
		/// </summary>
		readonly Action mOnSignupCallback;
		
		#region Accessible Dynamic Content
		
		/// <summary>
		/// Returns the anchor "_Anchor_BlackScreen0".
		/// </summary>
		public IAnchorWrapper _Anchor_BlackScreen0 { get; private set; }
		
		/// <summary>
		/// Returns the anchor "_Anchor_LeagueTierStart1".
		/// </summary>
		public IAnchorWrapper _Anchor_LeagueTierStart1 { get; private set; }
		
		/// <summary>
		/// Returns the element "_panel_BlackScreen".
		/// </summary>
		public IBlackScreenPanel BlackScreenPanel { get; private set; }
		
		/// <summary>
		/// Returns the element "_Panel_LeagueTierStart".
		/// </summary>
		public ILeagueTierStartPanel LeagueTierStartPanel { get; private set; }
		
		#endregion Accessible Dynamic Content

		#region Abstract Implementation for ABaseUserInterfaceScene
		
		/// <summary>
		/// Runs through all panels.
		/// </summary>
		public override IEnumerable<IUserInterfaceBase> Panels
		{
			get
			{
				// The iterator is lazy, so each enumeration yields the current property values,
				// with the black screen before the league tier panel.
				yield return BlackScreenPanel;
				yield return LeagueTierStartPanel;
			}
		}
		
		/// <summary>
		/// Runs through all anchors.
		/// </summary>
		public override IEnumerable<IAnchorWrapper> Anchors
		{
			get
			{
				// Anchors are yielded in the same order as the panels they carry in Panels.
				yield return _Anchor_BlackScreen0;
				yield return _Anchor_LeagueTierStart1;
			}
		}
		
		#endregion Abstract Implementation for ABaseUserInterfaceScene
		
		/// <summary>
		/// Scene's constructor.
		/// </summary>
		public LeagueTierStartSceneLogic(ILogicRoot logicRoot)
		: this(
			logicRoot,
			// -> DeclaredPanel._panel_BlackScreen
			new BlackScreenPanelLogic(null),
			// -> Panel._Panel_LeagueTierStart
			new LeagueTierStartPanelLogic(null)
		) { /* DO NOT MODIFY BELOW, JUST IMPLEMENT THE CALLED METHODS */ }
		
		/// <summary>
		/// Scene's constructor.
		/// </summary>
		public LeagueTierStartSceneLogic(ILogicRoot logicRoot,
			// -> Panel._panel_BlackScreen
			IBlackScreenPanel blackscreenpanel,
			// -> Panel._Panel_LeagueTierStart
			ILeagueTierStartPanel leaguetierstartpanel)
		: base(logicRoot)
		{
			// Anchor: BlackScreen._Anchor_BlackScreen0
			_Anchor_BlackScreen0 = logicRoot.CreateAnchor("_Anchor_BlackScreen0"
				, UIAnchor.Side.Center
				, new Vector2(0, 0)
				, new Vector2(0, 0)
			);
			
			// -> Panel: BlackScreen._panel_BlackScreen
			this.BlackScreenPanel = blackscreenpanel;
			logicRoot.AttachPanelToAnchor(this.BlackScreenPanel, _Anchor_BlackScreen0);
			// Only z is set to 0; x and y keep whatever the panel reports after being attached.
			this.BlackScreenPanel.Position = new Vector3(this.BlackScreenPanel.Position.x, this.BlackScreenPanel.Position.y, 0f);
			
			// Anchor: LeagueTierStart._Anchor_LeagueTierStart1
			_Anchor_LeagueTierStart1 = logicRoot.CreateAnchor("_Anchor_LeagueTierStart1"
				, UIAnchor.Side.Center
				, new Vector2(0, 0)
				, new Vector2(0, 0)
			);
			
			// -> Panel: LeagueTierStart._Panel_LeagueTierStart
			this.LeagueTierStartPanel = leaguetierstartpanel;
			logicRoot.AttachPanelToAnchor(this.LeagueTierStartPanel, _Anchor_LeagueTierStart1);
			this.LeagueTierStartPanel.Position = new Vector3(this.LeagueTierStartPanel.Position.x, this.LeagueTierStartPanel.Position.y, 0f);
			
			// Runs as the last step of the chained constructors, so in the three-argument
			// constructor it runs before the callbacks are stored.
			InitializeLogic();
		}
		
		/// <summary>
		/// Chains to the single-argument constructor, which creates the default panel logics and
		/// anchors; the callbacks are assigned only after all of that has run.
		/// </summary>
		public LeagueTierStartSceneLogic(ILogicRoot logicRoot, Action<ILeagueTierStartScene> closeCallback, Action onSignupCallback) 
			: this (logicRoot)
		{
			mOnSignupCallback = onSignupCallback;
			mCloseCallback = closeCallback;
		}
		
		/// <summary>
		/// Initialize all dynamic objects.
		/// </summary>
		void InitializeLogic()
		{
		}
		
		public void SetData(ILeagueSignupViewModel leagueSignup, IUIContext uiContext)
		{
			// The lambda captures this scene so the close callback receives the scene itself, and
			// it reads mCloseCallback when invoked rather than when SetData runs.
			this.LeagueTierStartPanel.SetData(leagueSignup, () => { mCloseCallback(this); },mOnSignupCallback);
		}
	}
}
