/*
 * Builds a fixed tree of logic adapters for one overlay panel: a root panel plus five children
 * (four sprites and a label). The constructor first hands a resource path and the AssetBundle to
 * the base class, then calls CreateLogicInstances. That method creates the root, assigns it to the
 * base Panel, and attaches each child by parent argument and by the root's Children list. The
 * children alone are gathered in LogicElementList in creation order. All adapters are readable
 * through properties whose private setters mean only this class assigns them.
 */
using UnityEngine;
using System.Collections.Generic;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using RENSAREN.Client.Interfaces.UserInterface.InfoOverlayTurnTimerPanel;

namespace RENSAREN.Client.UserInterface.InfoOverlayTurnTimerPanel
{
    /// <summary>
    /// Implementation of <see cref="AParsedUserInterfaceBase"/> from parent-child structure
    /// </summary>
    public class InfoOverlayTurnTimerPanelLogic : AParsedUserInterfaceBase, IInfoOverlayTurnTimerPanel
    {
        #region Variables

        /// <summary>
        /// Root of the tree: the one element with a null parent, and it is not placed in
        /// LogicElementList.
        /// </summary>
        private ILogicPanel _InfoOverlayTurnTimerPanel;

        /// <summary>
        /// Children of the root, all null until CreateLogicInstances runs.
        /// </summary>
        private ILogicSprite _ArrowOverlay;
        private ILogicSprite _Border;
        private ILogicSprite _ArrowBackground;
        private ILogicLabel _Text;
        private ILogicSprite _Background;

        #endregion

        #region Properties

        /// <summary>
        /// Adapter to a LogicElement in a MonoBehaviour parent-child structure
        /// </summary>
        public ILogicPanel InfoOverlayTurnTimerPanel
        {
            get { return _InfoOverlayTurnTimerPanel; } private set { _InfoOverlayTurnTimerPanel = value; }
        }

        /// <summary>
        /// Adapter to a LogicElement in a MonoBehaviour parent-child structure
        /// </summary>
        public ILogicSprite ArrowOverlay
        {
            get { return _ArrowOverlay; } private set { _ArrowOverlay = value; }
        }

        /// <summary>
        /// Adapter to a LogicElement in a MonoBehaviour parent-child structure
        /// </summary>
        public ILogicSprite Border
        {
            get { return _Border; } private set { _Border = value; }
        }

        /// <summary>
        /// Adapter to a LogicElement in a MonoBehaviour parent-child structure
        /// </summary>
        public ILogicSprite ArrowBackground
        {
            get { return _ArrowBackground; } private set { _ArrowBackground = value; }
        }

        /// <summary>
        /// Adapter to a LogicElement in a MonoBehaviour parent-child structure
        /// </summary>
        public ILogicLabel Text
        {
            get { return _Text; } private set { _Text = value; }
        }

        /// <summary>
        /// Adapter to a LogicElement in a MonoBehaviour parent-child structure
        /// </summary>
        public ILogicSprite Background
        {
            get { return _Background; } private set { _Background = value; }
        }

        #endregion

        #region Ctor

        /// <summary>
        /// The body runs after the base constructor, so nothing below exists while the base is
        /// constructing.
        /// </summary>
        public InfoOverlayTurnTimerPanelLogic(AssetBundle source)
            : base("UserInterface/CombatUI/Panels/InfoOverlayTurnTimerPanel", source)
        {
            this.CreateLogicInstances();
        }

        #endregion

        #region Methods

        private void CreateLogicInstances()
        {
            // A new list, holding after this method: ArrowOverlay 0, Border 1, ArrowBackground 2,
            // Text 3, Background 4.
            this.LogicElementList = new List<ILogicElement>();

            // Each path starts with "/InfoOverlayTurnTimerPanel/", and the root's path repeats
            // that name; a rename touches all six strings.
            this.InfoOverlayTurnTimerPanel = new LogicPanel(null,"/InfoOverlayTurnTimerPanel/InfoOverlayTurnTimerPanel");
            this.Panel = this.InfoOverlayTurnTimerPanel;

            // Every child takes three steps: create it with the root as parent, add it to
            // LogicElementList, add it to the root's Children. Leaving one out drops the element
            // from that collection.
            this.ArrowOverlay = new LogicSprite(this.InfoOverlayTurnTimerPanel, "/InfoOverlayTurnTimerPanel/ArrowOverlay");
            this.LogicElementList.Add(this.ArrowOverlay);
            this.InfoOverlayTurnTimerPanel.Children.Add(this.ArrowOverlay);
            this.Border = new LogicSprite(this.InfoOverlayTurnTimerPanel, "/InfoOverlayTurnTimerPanel/Border");
            this.LogicElementList.Add(this.Border);
            this.InfoOverlayTurnTimerPanel.Children.Add(this.Border);
            this.ArrowBackground = new LogicSprite(this.InfoOverlayTurnTimerPanel, "/InfoOverlayTurnTimerPanel/ArrowBackground");
            this.LogicElementList.Add(this.ArrowBackground);
            this.InfoOverlayTurnTimerPanel.Children.Add(this.ArrowBackground);
            this.Text = new LogicLabel(this.InfoOverlayTurnTimerPanel, "/InfoOverlayTurnTimerPanel/Text");
            this.LogicElementList.Add(this.Text);
            this.InfoOverlayTurnTimerPanel.Children.Add(this.Text);
            this.Background = new LogicSprite(this.InfoOverlayTurnTimerPanel, "/InfoOverlayTurnTimerPanel/Background");
            this.LogicElementList.Add(this.Background);
            this.InfoOverlayTurnTimerPanel.Children.Add(this.Background);
        }

        #endregion

        #region Overrides of AParsedUserInterfaceBase

        /// <summary>
        /// Empty override; all building is done in CreateLogicInstances.
        /// </summary>
        protected override void InitializeLogicClass()
        {

        }

        #endregion
    }
}
