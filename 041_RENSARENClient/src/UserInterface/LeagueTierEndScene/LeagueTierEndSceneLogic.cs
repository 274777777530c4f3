/*
 * Composes a scene from a black screen panel and the league tier end panel. Each panel is attached
 * to its own centred anchor with zero offsets, and its z position is set to 0. Panels and Anchors
 * list them in a fixed order, black screen first. SetData hands the signup view model to the end
 * panel with a close action that reports this scene to the stored callback.
 */
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.Wrapper;
using Dalvevio.Unity.NGUI.Internal;
using RENSAREN.Client.Interfaces.UserInterface.BlackScreenPanel;
using RENSAREN.Client.Interfaces.UserInterface.LeagueTierEndPanel;
using RENSAREN.Client.Interfaces.UserInterface.LeagueTierEndScene;
using RENSAREN.Client.Interfaces.ViewModels.Leagues;
using RENSAREN.Client.UserInterface.BlackScreenPanel;
using RENSAREN.Client.UserInterface.LeagueTierEndPanel;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.LeagueTierEndScene
{
	public class LeagueTierEndSceneLogic : ABaseUserInterfaceScene, ILeagueTierEndScene
	{
		/// <summary>
		/// Assigned only by the constructor that takes closeCallback, after the chained
		/// constructors have finished; the other constructors leave it unset.
		/// </summary>
		private readonly System.Action<ILeagueTierEndScene> mCloseCallback;

		// Anchors
		public IAnchorWrapper _Anchor_BlackScreen0 { get; private set; }
		public IAnchorWrapper _Anchor_LeagueTierEnd1 { get; private set; }

		// Panels
		public IBlackScreenPanel BlackScreenPanel { get; private set; }
		public ILeagueTierEndPanel LeagueTierEndPanel { get; private set; }

		public override IEnumerable<IUserInterfaceBase> Panels
		{
			get
			{
				yield return this.BlackScreenPanel;
				yield return this.LeagueTierEndPanel;
			}
		}

		public override IEnumerable<IAnchorWrapper> Anchors
		{
			get
			{
				yield return _Anchor_BlackScreen0;
				yield return _Anchor_LeagueTierEnd1;
			}
		}

		// Constructors

		public LeagueTierEndSceneLogic(ILogicRoot logicRoot)
			: this(logicRoot, new BlackScreenPanelLogic(null), new LeagueTierEndPanelLogic(null))
		{
		}

		/// <summary>
		/// Creates each anchor, attaches its panel, then keeps the panel's x and y while resetting
		/// z to 0; the black screen is handled before the end panel.
		/// </summary>
		public LeagueTierEndSceneLogic(ILogicRoot logicRoot, IBlackScreenPanel blackscreenpanel, ILeagueTierEndPanel leaguetierendpanel)
			: base(logicRoot)
		{
			_Anchor_BlackScreen0 = logicRoot.CreateAnchor("_Anchor_BlackScreen0", UIAnchor.Side.Center, new Vector2(0f, 0f), new Vector2(0f, 0f), null, 0f);
			BlackScreenPanel = blackscreenpanel;
			logicRoot.AttachPanelToAnchor(BlackScreenPanel, _Anchor_BlackScreen0);
			BlackScreenPanel.Position = new Vector3(BlackScreenPanel.Position.x, BlackScreenPanel.Position.y, 0f);
			_Anchor_LeagueTierEnd1 = logicRoot.CreateAnchor("_Anchor_LeagueTierEnd1", UIAnchor.Side.Center, new Vector2(0f, 0f), new Vector2(0f, 0f), null, 0f);
			LeagueTierEndPanel = leaguetierendpanel;
			logicRoot.AttachPanelToAnchor(LeagueTierEndPanel, _Anchor_LeagueTierEnd1);
			LeagueTierEndPanel.Position = new Vector3(LeagueTierEndPanel.Position.x, LeagueTierEndPanel.Position.y, 0f);

			InitializeLogic();
		}

		/// <summary>
		/// Chains to the single-argument constructor, which creates both panels with a null asset
		/// bundle, and then stores the callback.
		/// </summary>
		public LeagueTierEndSceneLogic(ILogicRoot logicRoot, Action<ILeagueTierEndScene> closeCallback)
			: this(logicRoot)
		{
			mCloseCallback = closeCallback;
		}

		private void InitializeLogic()
		{}

		// Public functions
		public void SetData(ILeagueSignupViewModel leagueSignup)
		{
			// The lambda reads mCloseCallback when the continue button is clicked. It runs before
			// the panel's own DisplayLeague call.
			LeagueTierEndPanel.SetData(leagueSignup, () => mCloseCallback(this));
		}
	}
}
