/*
 * Builds a settings screen from two panels, a black-screen backdrop and the settings dialog. Each
 * panel is attached to its own centre anchor and has its depth reset to zero. The constructor that
 * takes a view model and a UI context first runs the plain constructor to build the panels, then
 * stores those two values. SetData later passes them to the settings dialog along with a hide
 * callback. Closing through that callback saves the view model's player preferences and then hides
 * both panels, so the scene is hidden but not disposed.
 */
using System.Collections.Generic;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.Wrapper;
using Dalvevio.Unity.NGUI.Internal;
using RENSAREN.Client.Interfaces.UserInterface.BlackScreenSettingsDialog;
using RENSAREN.Client.Interfaces.UserInterface.SettingsDialogPanel;
using RENSAREN.Client.Interfaces.UserInterface.SettingsScene;
using RENSAREN.Client.Interfaces.ViewModels;
using UnityEngine;
using Object = UnityEngine.Object;
using RENSAREN.Client.UserInterface.SettingsDialogPanel;
using RENSAREN.Client.UserInterface.BlackScreenSettingsDialog;
using RENSAREN.Client.Interfaces.UserInterface;

namespace RENSAREN.Client.UserInterface.SettingsScene
{
    public class SettingsSceneLogic : ABaseUserInterfaceScene, ISettingsScene
    {
		#region Elements
		public IAnchorWrapper Anchor_BlackScreen0 { get; private set; }
		public IAnchorWrapper Anchor_SettingsDialog1 { get; private set; }
		public IBlackScreenSettingsDialog BlackScreenSettingsDialog { get; private set; }
		public ISettingsDialogPanel SettingsDialogPanel { get; private set; }
		#endregion
		

        #region Constructor
        /// <summary>
        /// Creates its own panel instances, passing null to their constructors, and attaches the
        /// backdrop before the dialog; ViewModel and the UI context stay unset on this path.
        /// </summary>
        public SettingsSceneLogic(ILogicRoot logicRoot)
            : base(logicRoot)
        {
		Anchor_BlackScreen0 = logicRoot.CreateAnchor("Anchor_BlackScreen0", UIAnchor.Side.Center, new Vector2(0, 0), new Vector2(0, 0), null, 0);
			BlackScreenSettingsDialog = new BlackScreenSettingsDialogLogic(null);
			logicRoot.AttachPanelToAnchor(BlackScreenSettingsDialog, Anchor_BlackScreen0);
			// Keeps the x and y the panel has after attaching and forces z to 0; the dialog below
			// gets the same treatment.
			BlackScreenSettingsDialog.Position = new Vector3(BlackScreenSettingsDialog.Position.x, BlackScreenSettingsDialog.Position.y, 0);
		Anchor_SettingsDialog1 = logicRoot.CreateAnchor("Anchor_SettingsDialog1", UIAnchor.Side.Center, new Vector2(0, 0), new Vector2(0, 0), null, 0);
			SettingsDialogPanel = new SettingsDialogPanelLogic(null);
			logicRoot.AttachPanelToAnchor(SettingsDialogPanel, Anchor_SettingsDialog1);
			SettingsDialogPanel.Position = new Vector3(SettingsDialogPanel.Position.x, SettingsDialogPanel.Position.y, 0);
			InitializeLogic();
        }
		
		/// <summary>
		/// Same layout as the first constructor, but attaches the supplied panels instead of
		/// creating new ones.
		/// </summary>
		public SettingsSceneLogic(ILogicRoot logicRoot, IBlackScreenSettingsDialog blackscreensettingsdialog, ISettingsDialogPanel settingsdialogpanel)
	: base(logicRoot)
{
		Anchor_BlackScreen0 = logicRoot.CreateAnchor("Anchor_BlackScreen0", UIAnchor.Side.Center, new Vector2(0, 0), new Vector2(0, 0), null, 0);
			BlackScreenSettingsDialog = blackscreensettingsdialog;
			logicRoot.AttachPanelToAnchor(BlackScreenSettingsDialog, Anchor_BlackScreen0);
			BlackScreenSettingsDialog.Position = new Vector3(BlackScreenSettingsDialog.Position.x, BlackScreenSettingsDialog.Position.y, 0);
		Anchor_SettingsDialog1 = logicRoot.CreateAnchor("Anchor_SettingsDialog1", UIAnchor.Side.Center, new Vector2(0, 0), new Vector2(0, 0), null, 0);
			SettingsDialogPanel = settingsdialogpanel;
			logicRoot.AttachPanelToAnchor(SettingsDialogPanel, Anchor_SettingsDialog1);
			SettingsDialogPanel.Position = new Vector3(SettingsDialogPanel.Position.x, SettingsDialogPanel.Position.y, 0);
	InitializeLogic();
} 
		
		/// <summary>
		/// Yields the backdrop first, then the dialog, reading the properties again each time the
		/// sequence is enumerated.
		/// </summary>
		public override IEnumerable<IUserInterfaceBase> Panels
        {
	        get
	        {
		        yield return BlackScreenSettingsDialog;
		        yield return SettingsDialogPanel;
	        }
        }
		
		public override IEnumerable<IAnchorWrapper> Anchors
        {
	        get
	        {
		        yield return Anchor_BlackScreen0;
		        yield return Anchor_SettingsDialog1;
	        }
        }

        public ISettingsSceneViewModel ViewModel { get; set; }
        /// <summary>
        /// Chains to the single-argument constructor, so both anchors and panels exist before the
        /// view model and context are stored.
        /// </summary>
        public SettingsSceneLogic(ILogicRoot logicRoot, ISettingsSceneViewModel settingsSceneViewModel, 
            IUIContext uiContext) : this(logicRoot)
        {
            this.mUiContext = uiContext;
            ViewModel = settingsSceneViewModel;
        }

        private readonly IUIContext mUiContext;

        #endregion

        /// <summary>
        /// Passes HideWithoutDispose as the dialog's close callback; the UI context is null unless
        /// this scene was built with the three-argument constructor, and ViewModel is null unless
        /// that constructor or its setter supplied it.
        /// </summary>
        public void SetData(string quitTitle, bool hideQuitButton)
        {
            this.SettingsDialogPanel.SetData(ViewModel, HideWithoutDispose, quitTitle, hideQuitButton, mUiContext);
        }

        void Save()
        {
            ViewModel.SavePlayerPrefs();
        }

        /// <summary>
        /// Saves before hiding, so preference changes are kept while the scene stays alive;
        /// ViewModel must be non-null here or Save throws a NullReferenceException.
        /// </summary>
        public void HideWithoutDispose()
        {
            Save();
            SettingsDialogPanel.Hide();
            BlackScreenSettingsDialog.Hide();
        }

        #region InitializeLogic
        private void InitializeLogic()
        {

        }
        #endregion





    }
}
