/*
 * Sets up the single-panel border scene. The constructor creates one anchor, attaches the border
 * panel to it and resets the panel's depth, and Panels and Anchors each yield that single element.
 */
using System.Collections.Generic;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.Wrapper;
using Dalvevio.Unity.NGUI.Internal;
using RENSAREN.Client.Interfaces.UserInterface.MetaUiBorderPanel;
using RENSAREN.Client.Interfaces.UserInterface.MetaUiBorderScene;
using RENSAREN.Client.UserInterface.MetaUiBorderPanel;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.MetaUiBorderScene
{
	/// <summary>
	/// The border around the menu screens: one panel, centred over the whole screen.
	/// </summary>
	public class MetaUiBorderSceneLogic : ABaseUserInterfaceScene, IMetaUiBorderScene
	{
		public IAnchorWrapper Anchor_MetaUiBorder0 { get; private set; }

		public IMetaUiBorderPanel MetaUiBorderPanel { get; private set; }

		public override IEnumerable<IUserInterfaceBase> Panels
		{
			get { yield return MetaUiBorderPanel; }
		}

		public override IEnumerable<IAnchorWrapper> Anchors
		{
			get { yield return Anchor_MetaUiBorder0; }
		}

		/// <summary>
		/// Uses a new MetaUiBorderPanelLogic built with a null argument, while the other
		/// constructor accepts any IMetaUiBorderPanel.
		/// </summary>
		public MetaUiBorderSceneLogic(ILogicRoot logicRoot)
			: this(logicRoot, new MetaUiBorderPanelLogic(null))
		{
		}

		public MetaUiBorderSceneLogic(ILogicRoot logicRoot, IMetaUiBorderPanel metauiborderpanel)
			: base(logicRoot)
		{
			// Unlike the league anchors, this one is on the centre side and has zero offsets.
			Anchor_MetaUiBorder0 = logicRoot.CreateAnchor("Anchor_MetaUiBorder0", UIAnchor.Side.Center, new Vector2(0f, 0f), new Vector2(0f, 0f), null, 0f);
			MetaUiBorderPanel = metauiborderpanel;
			logicRoot.AttachPanelToAnchor(MetaUiBorderPanel, Anchor_MetaUiBorder0);
			// Only the depth is reset; the panel keeps the x and y it has after attaching.
			MetaUiBorderPanel.Position = new Vector3(MetaUiBorderPanel.Position.x, MetaUiBorderPanel.Position.y, 0f);
		}
	}
}
