#region
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.Wrapper;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.NGUI.Extensions;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.UserInterface.OkDialogScene;
using RENSAREN.Client.Interfaces.UserInterface.BlackScreenPanelL5;
using UnityEngine;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.OKDialogPanel;
using RENSAREN.Client.UserInterface.BlackScreenPanelL5;
using RENSAREN.Client.UserInterface.OKDialogPanel;
using RENSAREN.Client.Interfaces.ViewModels;
#endregion
namespace RENSAREN.Client.UserInterface.OkDialogScene
{
	/// <summary>
	/// Logic-Class of User-Interface 'OkDialogScene'.<br />
	/// Defines behaviour of OkDialogScene.<br />
	/// This class is the user-interfaces view-controller (http://en.wikipedia.org/wiki/Model-view-controller)<br />
	/// </summary>
	public class OkDialogSceneLogic : ABaseUserInterfaceScene, IOkDialogScene{
		/*********************************************************************************************/
		#region (2) PRIVATE BACK-END METHODS
		private IUserHistoryEntry mUserInputAction;
		/// <summary>
		/// Accessor for the OkDialogScene-'_Anchor_BlackScreen0' IAnchorWrapper.<br />
		/// </summary>
		public IAnchorWrapper _Anchor_BlackScreen0{ get; private set; }
		/// <summary>
		/// Accessor for the OkDialogScene-'_Anchor_OkDialog1' IAnchorWrapper.<br />
		/// </summary>
		public IAnchorWrapper _Anchor_OkDialog1{ get; private set; }
		/// <summary>
		/// Accessor for the OkDialogScene-'BlackScreenPanelL5' which handles all OkDialogSceneLogic internal actions.<br />
		/// </summary>
		public IBlackScreenPanelL5 BlackScreenPanelL5{ get; private set; }
		/// <summary>
		/// Accessor for the OkDialogScene-'OKDialogPanel' which handles all OkDialogSceneLogic internal actions.<br />
		/// </summary>
		public IOKDialogPanel OKDialogPanel{ get; private set; }

		/*********************************************************************************************/
		#endregion

		/*********************************************************************************************/
		#region (2) PRIVATE BACK-END METHODS

		/*********************************************************************************************/
		#region (4) Constructors / Initialization / Logic start
		/// <summary>
		/// Constructor of the OkDialogSceneLogic.<br />
		/// Takes all needed panels and ILogicRoot the as parameter.<br />
		/// </summary>
		public OkDialogSceneLogic(ILogicRoot logicRoot) : this(logicRoot, new global::RENSAREN.Client.UserInterface.BlackScreenPanelL5.BlackScreenPanelL5Logic(null), new global::RENSAREN.Client.UserInterface.OKDialogPanel.OKDialogPanelLogic(null))
{
}
/// <summary>
/// Repository of the data bindings of the scene, disposed together with it.<br />
/// </summary>
readonly BindingRepository mBindings = new BindingRepository();
/// <summary>
/// Constructor of the OkDialogSceneLogic.<br />
/// Takes ILogicRoot as parameter. ILogicRoot is an abstraction from the NGUI framework, which is used to allow the user-interface scene to position all its contained panels at arbitrary sides, points and corners of the viewport.<br />
/// </summary>
public OkDialogSceneLogic(ILogicRoot logicRoot, IBlackScreenPanelL5 blackscreenpanell5, IOKDialogPanel okdialogpanel) : base(logicRoot)
{
	// The black screen anchor is centered with zero offsets.
	_Anchor_BlackScreen0 = logicRoot.CreateAnchor("_Anchor_BlackScreen0", UIAnchor.Side.Center
            , new Vector2(0f, 0f)
            , new Vector2(0f, 0f)
            , null, 0f);
	// The panel is stored before it is attached, so the Panels property can yield it.
	this.BlackScreenPanelL5 = blackscreenpanell5;
	logicRoot.AttachPanelToAnchor(this.BlackScreenPanelL5, _Anchor_BlackScreen0);
	// The x and y position are kept and only z is forced to 0.
	this.BlackScreenPanelL5.Position = new Vector3(this.BlackScreenPanelL5.Position.x, this.BlackScreenPanelL5.Position.y, 0f);
	// This anchor differs from the black screen anchor only in its second vector, (0, 180).
	_Anchor_OkDialog1 = logicRoot.CreateAnchor("_Anchor_OkDialog1", UIAnchor.Side.Center
            , new Vector2(0f, 0f)
            , new Vector2(0f, 180f)
            , null, 0f);
	this.OKDialogPanel = okdialogpanel;
	logicRoot.AttachPanelToAnchor(this.OKDialogPanel, _Anchor_OkDialog1);
	// As with the black screen, only z is reset to 0.
	this.OKDialogPanel.Position = new Vector3(this.OKDialogPanel.Position.x, this.OKDialogPanel.Position.y, 0f);
	// Initialization runs last, after both panels are attached.
	InitializeLogic();
}

public override void Dispose()
{
// The field is set to null after disposal, so a second Dispose call does not dispose the entry
// again.
if (mUserInputAction != null)
{
	mUserInputAction.Dispose();
	mUserInputAction = null;
}

// The bindings are released before the base class disposes the scene.
mBindings.Dispose();

// Base disposal runs last, after this scene's own resources are released.
base.Dispose();
}

				/// <summary>
				/// Initializes the logic of the OkDialogSceneLogic.<br />
				/// Has nothing to initialize.<br />
				/// </summary>
private void InitializeLogic(){}
		#endregion
		/*********************************************************************************************/
		#region (4) Occuring events
		#endregion
		/*********************************************************************************************/
		#region (4) helper methods
		#endregion

		/*********************************************************************************************/
		#region (4) Instance Logic logic
		/// <summary>
		/// The OK button closes the scene before the view model's own action runs; the back entry
		/// in the user input history does the same two steps.
		/// </summary>
		public void SetData(IOkDialogViewModel viewModel, IUIContext uiContext){
    OKDialogPanel.SetData(viewModel, CloseScene, uiContext);
    mUserInputAction = uiContext.UserInputHistory.CreateEntry(() => { CloseScene(); viewModel.OnOkClicked(); }, () => true, "OkDialog.Close");
    mBindings.Initialize();
}
		/// <summary>
		/// Logic that is called once to close the current screen.<br />
		/// </summary>
		private void CloseScene(){
    // The scene is hidden before it is disposed. It must not be used after this call.
    Hide();
    Dispose();
}
		#endregion

		// private methods
		#endregion
public override IEnumerable<IUserInterfaceBase> Panels {
	get {
		// Panels are yielded in a fixed order: the black screen first, then the dialog.
		yield return this.BlackScreenPanelL5;
		yield return this.OKDialogPanel;
	}
}

public override IEnumerable<IAnchorWrapper> Anchors {
	get {
		// Anchors are yielded in the same order as Panels.
		yield return _Anchor_BlackScreen0;
		yield return _Anchor_OkDialog1;
	}
}}
}
