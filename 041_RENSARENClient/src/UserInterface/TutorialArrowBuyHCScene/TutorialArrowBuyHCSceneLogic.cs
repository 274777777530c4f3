using System;
using System.Collections.Generic;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Interfaces.Wrapper;
using RENSAREN.Client.Interfaces.UserInterface;
using RENSAREN.Client.Interfaces.UserInterface.TutorialArrowBuyHCPanel;
using RENSAREN.Client.Interfaces.UserInterface.TutorialArrowBuyHCScene;
using RENSAREN.Client.UserInterface.TutorialArrowBuyHCPanel;
using RENSAREN.Core.Compability.Interfaces.Trigger;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.TutorialArrowBuyHCScene
{
    /// <summary>
    ///     Class TutorialArrowBuyHCSceneLogic.
    ///     Implements the <see cref="ABaseUserInterfaceScene" />
    ///     Implements the <see cref="RENSAREN.Client.Interfaces.UserInterface.TutorialArrowBuyHCScene.ITutorialArrowBuyHCScene" />
    ///     Implements the <see cref="IDisposable" />
    /// </summary>
    /// <seealso cref="ABaseUserInterfaceScene" />
    /// <seealso cref="RENSAREN.Client.Interfaces.UserInterface.TutorialArrowBuyHCScene.ITutorialArrowBuyHCScene" />
    /// <seealso cref="IDisposable" />
    public class TutorialArrowBuyHCSceneLogic : ABaseUserInterfaceScene, ITutorialArrowBuyHCScene
    {
        #region Constructors
        /// <summary>
        ///     Initializes a new instance of the <see cref="TutorialArrowBuyHCSceneLogic" /> class.
        /// </summary>
        /// <param name="logicRoot">The root.</param>
        public TutorialArrowBuyHCSceneLogic(ILogicRoot logicRoot)
            : this(logicRoot, new TutorialArrowBuyHCPanelLogic(null))
        {

        }
        /// <summary>
        ///     Initializes a new instance of the <see cref="TutorialArrowBuyHCSceneLogic" /> class.
        /// </summary>
        /// <param name="logicRoot">The root.</param>
        /// <param name="tutorialarrowbuyhcpanel">The tutorial arrow buy hc panel.</param>
        public TutorialArrowBuyHCSceneLogic(ILogicRoot logicRoot, ITutorialArrowBuyHCPanel tutorialarrowbuyhcpanel)
            : base (logicRoot)
        {
            // Centred anchor with zero offsets, so the arrow panel starts at the screen centre.
            Anchor_TutorialArrowBuyHC0 = logicRoot.CreateAnchor("Anchor_TutorialArrowBuyHC0", UIAnchor.Side.Center, new Vector2(0, 0), new Vector2(0, 0), null, 0);
            TutorialArrowBuyHCPanel = tutorialarrowbuyhcpanel;
            // Attach happens before the position change so the z reset applies to the panel in its
            // anchored place.
            logicRoot.AttachPanelToAnchor(TutorialArrowBuyHCPanel, Anchor_TutorialArrowBuyHC0);
            // Keeps x and y, sets z to 0 to flatten the panel's depth under the anchor.
            TutorialArrowBuyHCPanel.Position = new Vector3(TutorialArrowBuyHCPanel.Position.x, TutorialArrowBuyHCPanel.Position.y, 0);
    
            InitializeLogic();
        }

        #endregion
        #region Methods
        /// <summary>
        ///     Initializes the logic.
        /// </summary>
        private void InitializeLogic()
        {
            
        }
        #endregion

        #region Overrides of AUserInterfaceScene
        /// <summary>
        ///     Gets the panels.
        /// </summary>
        /// <value>The panels.</value>
        public override IEnumerable<IUserInterfaceBase> Panels
        {
            get
            {
                // Yields the single arrow panel; null is yielded as is if the scene was built with
                // no panel.
                yield return TutorialArrowBuyHCPanel;
            }
        }
        /// <summary>
        ///     Gets the anchors.
        /// </summary>
        /// <value>The anchors.</value>
        public override IEnumerable<IAnchorWrapper> Anchors
        {
            get
            {
                // The only anchor of this scene; keep in step with the anchor created in the
                // constructor.
                yield return Anchor_TutorialArrowBuyHC0;
            }
        }
        #endregion

        #region Implementation of IDynamicWindowScene
        /// <summary>
        ///     Initializes the panels with the given data.
        /// </summary>
        /// <param name="triggerableElement">The triggerable element.</param>
        /// <param name="content">The content.</param>
        /// <param name="uiContext">The user interface context.</param>
        public void SetData(ITriggerableElement triggerableElement, object content, IUIContext uiContext)
        {
            
        }
        #endregion

        #region Implementations of ITutorialArrowBuyHCScene
        /// <summary>
        ///     Gets or sets the anchor_ tutorial arrow buy h c0.
        /// </summary>
        /// <value>The anchor_ tutorial arrow buy h c0.</value>
        public IAnchorWrapper Anchor_TutorialArrowBuyHC0 { get; private set; }
        /// <summary>
        ///     Gets or sets the tutorial arrow buy hc panel.
        /// </summary>
        /// <value>The tutorial arrow buy hc panel.</value>
        public ITutorialArrowBuyHCPanel TutorialArrowBuyHCPanel { get; private set; }
        #endregion
    }
}
