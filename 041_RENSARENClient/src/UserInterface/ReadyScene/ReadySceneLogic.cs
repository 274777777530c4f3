using System;
using System.Collections.Generic;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.Wrapper;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.LocalizationManagment;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.BackButtonPanel;
using RENSAREN.Client.Interfaces.UserInterface.NavigationTitlePanel;
using RENSAREN.Client.Interfaces.UserInterface.ReadyScene;
using RENSAREN.Client.Interfaces.UserInterface.WaitingImagePanel;
using RENSAREN.Client.UserInterface.Utilities;
using RENSAREN.Client.UserInterface.WaitingImagePanel;
using RENSAREN.Client.UserInterface.BackButtonPanel;
using RENSAREN.Client.UserInterface.NavigationTitlePanel;
using RENSAREN.Client.UserInterface.MetaUiBorderPanel;
using RENSAREN.Client.Interfaces;
using RENSAREN.Client.Interfaces.UserInterface.MetaUiBorderPanel;
using Dalvevio.Unity.NGUI.DataBinding;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.ReadyScene {
    /// <summary>
    ///     This is the logic script for Ready Scene.
    /// </summary>
    public class ReadySceneLogic : ABaseUserInterfaceScene, IReadyScene {
        private readonly IUIContext mUiContext;
        private readonly BindingRepository mBindings = new BindingRepository();

        #region Panels
        public IAnchorWrapper Anchor_Content0 { get; private set; }
        public IAnchorWrapper Anchor_NavigationLeft1 { get; private set; }
        public IAnchorWrapper Anchor_NavigationTitle2 { get; private set; }
        public IAnchorWrapper Anchor_MetaUiBorder3 { get; private set; }

        /// <summary>
        ///     The WaitingImagePanel.
        /// </summary>
        public IWaitingImagePanel WaitingImagePanel { get; private set; }
        
        /// <summary>
        ///     The BackButtonPanel.
        /// </summary>
        public IBackButtonPanel BackButtonPanel { get; private set; }
        
        /// <summary>
        ///     The NavigationTitlePanel.
        /// </summary>
        public INavigationTitlePanel NavigationTitlePanel { get; private set; }

        /// <summary>
        ///     The MetaUiBorderPanel.
        /// </summary>
        public IMetaUiBorderPanel MetaUiBorderPanel { get; private set; }
        #endregion

        /// <summary>
        ///     All panels that belong to this screen.
        /// </summary>
        public override IEnumerable<IUserInterfaceBase> Panels
        {
            // Yielded in constructor attach order; the base class sees each property's current
            // value, which is null if a caller passed null.
            get
            {
                yield return WaitingImagePanel;
                yield return BackButtonPanel;
                yield return NavigationTitlePanel;
                yield return MetaUiBorderPanel;
            }
        }

        /// <summary>
        ///     All anchors.
        /// </summary>
        public override IEnumerable<IAnchorWrapper> Anchors
        {
            get
            {
                yield return Anchor_Content0;
                yield return Anchor_NavigationLeft1;
                yield return Anchor_NavigationTitle2;
                yield return Anchor_MetaUiBorder3;
            }
        }

        /// <summary>
        ///     Default constructor.
        ///     It creates its own logic instances and anchors but does not create panel instances.
        ///     If panel instances need to be created for this scene, use
        ///     ReadySceneLogic(ILogicRoot logicRoot, IWaitingImagePanel waitingimagepanel, IBackButtonPanel backbuttonpanel, INavigationTitlePanel navigationtitlepanel, IMetaUiBorderPanel metauiborderpanel) instead.
        /// </summary>
        public ReadySceneLogic(ILogicRoot logicRoot) : this(logicRoot, new WaitingImagePanelLogic(null), new BackButtonPanelLogic(null), new NavigationTitlePanelLogic(null), new MetaUiBorderPanelLogic(null)) {
        }

        /// <summary>
        ///     Constructor that uses the panel instances given via the parameters.
        ///     Instances for anchors are created by this constructor.
        /// </summary>
        /// <param name="logicRoot">
        ///     The logic root that should own the logic of this scene.
        /// </param>
        /// <param name="waitingimagepanel">
        ///     The WaitingImagePanel that should be attached to the scene's first anchor.
        /// </param>
        /// <param name="backbuttonpanel">
        ///     The BackButtonPanel that should be attached to the scene's second anchor.
        /// </param>
        /// <param name="navigationtitlepanel">
        ///     The NavigationTitlePanel that should be attached to the scene's third anchor.
        /// </param>
        /// <param name="metauiborderpanel">
        ///     The MetaUiBorderPanel that should be attached to the scene's fourth anchor.
        /// </param>
        public ReadySceneLogic(ILogicRoot logicRoot, IWaitingImagePanel waitingimagepanel, IBackButtonPanel backbuttonpanel, INavigationTitlePanel navigationtitlepanel, IMetaUiBorderPanel metauiborderpanel) : base(logicRoot) {
            // Every anchor must be created before its panel is attached, since attaching needs the
            // anchor as its target.
            Anchor_Content0 = logicRoot.CreateAnchor("Anchor_Content0", UIAnchor.Side.Center, new Vector2(0f, 0f), new Vector2(0f, 0f), null, 0f);
            WaitingImagePanel = waitingimagepanel;
            logicRoot.AttachPanelToAnchor(WaitingImagePanel, Anchor_Content0);
            // Only the Z coordinate is reset to 0 after attaching, keeping whatever X and Y the
            // attach produced so all panels share one depth plane; the same pattern follows for
            // each panel.
            WaitingImagePanel.Position = new Vector3(WaitingImagePanel.Position.x, WaitingImagePanel.Position.y, 0f);

            // Anchored to the top edge and shifted 432 units left and 8 up, placing the back
            // button at the upper left beside the centered title.
            Anchor_NavigationLeft1 = logicRoot.CreateAnchor("Anchor_NavigationLeft1", UIAnchor.Side.Top, new Vector2(0f, 0f), new Vector2(-432f, 8f), null, 0f);
            BackButtonPanel = backbuttonpanel;
            logicRoot.AttachPanelToAnchor(BackButtonPanel, Anchor_NavigationLeft1);
            BackButtonPanel.Position = new Vector3(BackButtonPanel.Position.x, BackButtonPanel.Position.y, 0f);

            Anchor_NavigationTitle2 = logicRoot.CreateAnchor("Anchor_NavigationTitle2", UIAnchor.Side.Top, new Vector2(0f, 0f), new Vector2(0f, 0f), null, 0f);
            NavigationTitlePanel = navigationtitlepanel;
            logicRoot.AttachPanelToAnchor(NavigationTitlePanel, Anchor_NavigationTitle2);
            NavigationTitlePanel.Position = new Vector3(NavigationTitlePanel.Position.x, NavigationTitlePanel.Position.y, 0f);

            Anchor_MetaUiBorder3 = logicRoot.CreateAnchor("Anchor_MetaUiBorder3", UIAnchor.Side.Center, new Vector2(0f, 0f), new Vector2(0f, 0f), null, 0f);
            MetaUiBorderPanel = metauiborderpanel;
            logicRoot.AttachPanelToAnchor(MetaUiBorderPanel, Anchor_MetaUiBorder3);
            MetaUiBorderPanel.Position = new Vector3(MetaUiBorderPanel.Position.x, MetaUiBorderPanel.Position.y, 0f);

            // Runs after all four panels are attached, because it reads the BackButtonPanel and
            // NavigationTitlePanel properties.
            InitializeLogic();
        }

        /// <summary>
        ///     Constructor measured for use with the UIHandler.
        /// </summary>
        /// <param name="logicRoot">
        ///     The logic root that should own the logic of this scene.
        /// </param>
        public ReadySceneLogic(ILogicRoot logicRoot, IUIContext uiContext) : this(logicRoot) {
            // Assigned after the chained constructors have run, so mUiContext is still null while
            // InitializeLogic runs; it is only usable from SetData onward, and is null when either
            // other constructor is used.
            mUiContext = uiContext;
        }
        
        /// <summary>
        /// Fixed draw depths keep the back button (621) drawn above the navigation title (620) so
        /// the title never covers the button's hit area.
        /// </summary>
        private void InitializeLogic() {
            NavigationTitlePanel.Panel.Depth = 620;
            BackButtonPanel.Panel.Depth = 621;
        }

		/// <summary>
		/// Each call adds bindings to the shared repository, so calling it twice would attach the
		/// back-button actions twice; they are only released in Dispose.
		/// </summary>
		public void SetData(Action backButtonCallback, bool isScriptedMission) {
			// The caller's action is bound before Hide, so it is registered to run ahead of the
			// screen closing on the same click.
			mBindings.Click (BackButtonPanel.Button, backButtonCallback);
			mBindings.Click (BackButtonPanel.Button, Hide);
            mBindings.BindOnce(LocalizationManager.Instance.TranslateText("PlayerReady_BackButton"), BackButtonPanel.Button.Text());
			NavigationTitlePanel.SetData (LocalizationManager.Instance.TranslateText("PlayerReadyScene_WaitingForOpponentMessage"), mUiContext);
			WaitingImagePanel.SetupShowHideAnimation (isScriptedMission, mUiContext);
            // Bindings registered above take effect only once the repository is initialized, so
            // this must stay the last step after every binding has been added.
            mBindings.Initialize();
        }

        /// <summary>
        /// Bindings are released before the base dispose so no click handler can reach panels that
        /// the base class tears down.
        /// </summary>
        public override void Dispose() {
            mBindings.Dispose();
            base.Dispose();
        }
    }
}
