/*
 * Builds a scene that holds one background panel pinned to one anchor on the top side. The
 * one-argument constructor creates a GeneralBackgroundPanelLogic with a null asset bundle and
 * chains to the two-argument one. That constructor creates the anchor on the logic root, attaches
 * the panel to it, sets the panel's z position to zero and then runs an empty initialization step.
 * Panels and Anchors each yield just that panel and that anchor.
 */
using System.Collections.Generic;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.Wrapper;
using RENSAREN.Client.Interfaces.UserInterface.GeneralBackgroundPanel;
using RENSAREN.Client.Interfaces.UserInterface.GeneralBackgroundScene;
using RENSAREN.Client.UserInterface.GeneralBackgroundPanel;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.GeneralBackgroundScene
{
	public class GeneralBackgroundSceneLogic : ABaseUserInterfaceScene, IGeneralBackgroundScene
	{
		public IAnchorWrapper Anchor_GeneralBackground0 { get; private set; }
		public IGeneralBackgroundPanel GeneralBackgroundPanel { get; private set; }
		
		/// <summary>
		/// This yields the property's current value, so a null panel would be yielded as null
		/// rather than skipped.
		/// </summary>
		public override IEnumerable<IUserInterfaceBase> Panels
		{
			get { yield return GeneralBackgroundPanel; }
		}
		
		public override IEnumerable<IAnchorWrapper> Anchors
		{
			get { yield return Anchor_GeneralBackground0; }
		}
		
		public GeneralBackgroundSceneLogic (ILogicRoot logicRoot)
			: this (logicRoot, new GeneralBackgroundPanelLogic (null))
		{
		}
		
		/// <summary>
		/// Taking the panel as a parameter lets a caller supply any IGeneralBackgroundPanel instead
		/// of the default one built with a null bundle.
		/// </summary>
		public GeneralBackgroundSceneLogic (ILogicRoot logicRoot, IGeneralBackgroundPanel generalbackgroundpanel)
			: base (logicRoot)
		{
			Anchor_GeneralBackground0 = logicRoot.CreateAnchor(
				anchorName: "Anchor_GeneralBackground0",
				side: UIAnchor.Side.Top,
				relativeOffset: new Vector2(0.0f, 0.0f),
				absoluteOffset: new Vector2(0.0f, 0.0f),
				widgetContainer: null,
				zOffset: 0.0f
			);
			
			GeneralBackgroundPanel = generalbackgroundpanel;
			logicRoot.AttachPanelToAnchor(GeneralBackgroundPanel, Anchor_GeneralBackground0);
			
			// Only z is reset to zero, after attaching; x and y are read back from the panel and
			// written unchanged.
			GeneralBackgroundPanel.Position = new Vector3(
				GeneralBackgroundPanel.Position.x,
				GeneralBackgroundPanel.Position.y,
				0.0f
			);
			
			InitializeLogic();
		}
		
		private void InitializeLogic ()
		{
		}
	}
}
