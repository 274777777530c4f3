using System.Collections.Generic;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.Wrapper;
using RENSAREN.Client.UserInterface.ErrorWindowPanel;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.InitFailedScene
{
	/// <summary>
	/// Scene shown when the start could not load what it needs (the resources asset bundle); it
	/// holds the error window, whose OK button quits or reloads the application.
	/// </summary>
	public class InitFailedSceneLogic : ABaseUserInterfaceScene
	{
		/// <summary>
		/// Localization key of the text shown in the error window.
		/// </summary>
		private const string MESSAGE_KEY = "InitFailedScene_Message";

		public IAnchorWrapper Anchor_ErrorWindow0 { get; private set; }

		public ErrorWindowPanelLogic ErrorWindowPanel { get; private set; }

		public override IEnumerable<IUserInterfaceBase> Panels
		{
			get { yield return ErrorWindowPanel; }
		}

		public override IEnumerable<IAnchorWrapper> Anchors
		{
			get { yield return Anchor_ErrorWindow0; }
		}

		/// <summary>
		/// The window is built from the prefab shipped with the application (null bundle), since
		/// the resources asset bundle is what failed to load.
		/// </summary>
		public InitFailedSceneLogic(ILogicRoot logicRoot)
			: base(logicRoot)
		{
			Anchor_ErrorWindow0 = logicRoot.CreateAnchor("Anchor_ErrorWindow0", UIAnchor.Side.Center, new Vector2(0f, 0f), new Vector2(0f, 0f));
			ErrorWindowPanel = new ErrorWindowPanelLogic((AssetBundle)null);
			logicRoot.AttachPanelToAnchor(ErrorWindowPanel, Anchor_ErrorWindow0);
			ErrorWindowPanel.MessageLabel.LocalizationReference = MESSAGE_KEY;
		}
	}
}
