/*
 * Builds a scene from two panels, a black screen backdrop and an OK/Cancel dialog, each attached
 * to its own centered anchor created on the logic root. The one-argument constructor creates
 * default panel logic and passes it to the full constructor, which also accepts any
 * IBlackScreenPanelL5 and IOKCancelDialogPanel implementations. Panels and Anchors both list the
 * black screen first and the dialog second. SetData only forwards its arguments to the dialog
 * panel.
 */
using System.Collections.Generic;
using RENSAREN.Client.Interfaces.UserInterface.BlackScreenPanelL5;
using RENSAREN.Client.Interfaces.UserInterface.OkCancelDialogScene;
using RENSAREN.Client.Interfaces.UserInterface.OKCancelDialogPanel;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.Wrapper;
using RENSAREN.Client.UserInterface.BlackScreenPanelL5;
using RENSAREN.Client.UserInterface.OKCancelDialogPanel;
using UnityEngine;
using RENSAREN.Client.UserInterface.ViewModels.Common;
namespace RENSAREN.Client.UserInterface.OkCancelDialogScene
{
	#region Logic Class 
	/// <summary>
	/// <para>Generated Logic Code for MetaUI\Scenes\OkCancelDialogScene.prefab!OkCancelDialogScene (Prefab)</para>
	/// <para>All methods and properties of this class will be overriden by the logic generator.</para>
	/// </summary>
	public class OkCancelDialogSceneLogic : ABaseUserInterfaceScene, IOkCancelDialogScene
	{
		public IAnchorWrapper _Anchor_BlackScreen0 { get; private set; }
		#region SubPanels
		public IBlackScreenPanelL5 BlackScreenPanelL5 { get; private set; }
		#endregion
		public IAnchorWrapper _Anchor_OkCancelDialog1 { get; private set; }
		#region SubPanels
		public IOKCancelDialogPanel OKCancelDialogPanel { get; private set; }
		#endregion
		/// <summary>
		/// Yielded lazily on each enumeration, so it reflects the current property values, in the
		/// same order as Anchors.
		/// </summary>
		public override IEnumerable<IUserInterfaceBase> Panels
		{
			get
			{
				yield return BlackScreenPanelL5;
				yield return OKCancelDialogPanel;
			}
		}
		public override IEnumerable<IAnchorWrapper> Anchors
		{
			get
			{
				yield return _Anchor_BlackScreen0;
				yield return _Anchor_OkCancelDialog1;
			}
		}
		/// <summary>
		/// Both default panels are built with a null AssetBundle.
		/// </summary>
		public OkCancelDialogSceneLogic(ILogicRoot logicRoot) :
			this(
			logicRoot
			,new BlackScreenPanelL5Logic(null)
			,new OKCancelDialogPanelLogic(null)
			)
		{
		}
		public OkCancelDialogSceneLogic(ILogicRoot logicRoot 
			,IBlackScreenPanelL5 blackscreenpanell5
			,IOKCancelDialogPanel okcanceldialogpanel
			) : base(logicRoot) 
		{
			// Both anchors use Side.Center; this one has zero for both Vector2 arguments.
			_Anchor_BlackScreen0 = logicRoot.CreateAnchor("_Anchor_BlackScreen0", UIAnchor.Side.Center, new Vector2(0f,0f), new Vector2(0f,0f));
			BlackScreenPanelL5 = blackscreenpanell5;
			logicRoot.AttachPanelToAnchor(BlackScreenPanelL5, _Anchor_BlackScreen0);
			// Position is read after AttachPanelToAnchor, so x and y keep whatever the attach
			// produced and only z is set to 0.
			BlackScreenPanelL5.Position = new Vector3(BlackScreenPanelL5.Position.x, BlackScreenPanelL5.Position.y,0f);
			// Differs from the black screen anchor only in its last Vector2 argument, (0, 180).
			_Anchor_OkCancelDialog1 = logicRoot.CreateAnchor("_Anchor_OkCancelDialog1", UIAnchor.Side.Center, new Vector2(0f,0f), new Vector2(0f,180f));
			OKCancelDialogPanel = okcanceldialogpanel;
			logicRoot.AttachPanelToAnchor(OKCancelDialogPanel, _Anchor_OkCancelDialog1);
			// Same z reset as the black screen panel, done after this panel is attached.
			OKCancelDialogPanel.Position = new Vector3(OKCancelDialogPanel.Position.x, OKCancelDialogPanel.Position.y,0f);

			// InitializeLogic is currently empty, so construction ends once both panels are
			// attached.
			InitializeLogic();
		}

		#region Auto generated logic code

		private void InitializeLogic()
		{
		}

		#endregion //Auto generated logic code
	
		#region Specific Logic for Scene

		/// <summary>
		/// Passes the view model, close action and context to the dialog panel unchanged; the black
		/// screen panel receives no data.
		/// </summary>
		public void SetData(OkCancelDialogViewModel viewModel, System.Action onCloseAction, RENSAREN.Client.Interfaces.UserInterface.IUIContext uiContext)
		{
			OKCancelDialogPanel.SetData(viewModel, onCloseAction, uiContext);
		}

		#endregion
	}
	#endregion
}
