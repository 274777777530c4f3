/*
 * Builds a fixed tree of logic adapters for one overlay panel loaded from an AssetBundle: a root
 * panel plus five children (four sprites and a label). The constructor passes a resource path and
 * the bundle to the base class. It then runs CreateLogicInstances, which creates the root and
 * stores it as the base Panel. Each child is linked to the root twice, through its constructor
 * argument and through the root's Children list. The children, but not the root, are also
 * collected in LogicElementList in creation order, and every adapter is exposed through a property
 * with a private setter.
 */
using UnityEngine;
using System.Collections.Generic;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using RENSAREN.Client.Interfaces.UserInterface.InfoOverlaySkillsPanel;

namespace RENSAREN.Client.UserInterface.InfoOverlaySkillsPanel
{
    /// <summary>
    /// Implementation of <see cref="AParsedUserInterfaceBase"/> from parent-child structure
    /// </summary>
    public class InfoOverlaySkillsPanelLogic : AParsedUserInterfaceBase, IInfoOverlaySkillsPanel
    {
        #region Variables

        /// <summary>
        /// Root of the tree: the only element created with a null parent, and the only one left out
        /// of LogicElementList.
        /// </summary>
        private ILogicPanel _InfoOverlaySkillsPanel;

        /// <summary>
        /// Child adapters stay null until CreateLogicInstances runs at the end of the constructor.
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
        public ILogicPanel InfoOverlaySkillsPanel
        {
            get { return _InfoOverlaySkillsPanel; } private set { _InfoOverlaySkillsPanel = value; }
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
        /// The base constructor runs before this body, so during it none of this class's adapters,
        /// nor the list it assigns, exist yet.
        /// </summary>
        public InfoOverlaySkillsPanelLogic(AssetBundle source)
            : base("UserInterface/CombatUI/Panels/InfoOverlaySkillsPanel", source)
        {
            this.CreateLogicInstances();
        }

        #endregion

        #region Methods

        private void CreateLogicInstances()
        {
            // A new list is built here, so it holds exactly the five children added below, in
            // order: ArrowOverlay 0, Border 1, ArrowBackground 2, Text 3, Background 4.
            this.LogicElementList = new List<ILogicElement>();

            // Every path begins with "/InfoOverlaySkillsPanel/", and the root repeats the panel
            // name as its last segment; renaming the panel means editing all six strings.
            this.InfoOverlaySkillsPanel = new LogicPanel(null,"/InfoOverlaySkillsPanel/InfoOverlaySkillsPanel");
            this.Panel = this.InfoOverlaySkillsPanel;

            // Each child goes through three steps: construct it with the root as parent, append it
            // to LogicElementList, then append it to the root's Children. Skipping a step leaves
            // the element missing from one of the two collections.
            this.ArrowOverlay = new LogicSprite(this.InfoOverlaySkillsPanel, "/InfoOverlaySkillsPanel/ArrowOverlay");
            this.LogicElementList.Add(this.ArrowOverlay);
            this.InfoOverlaySkillsPanel.Children.Add(this.ArrowOverlay);
            this.Border = new LogicSprite(this.InfoOverlaySkillsPanel, "/InfoOverlaySkillsPanel/Border");
            this.LogicElementList.Add(this.Border);
            this.InfoOverlaySkillsPanel.Children.Add(this.Border);
            this.ArrowBackground = new LogicSprite(this.InfoOverlaySkillsPanel, "/InfoOverlaySkillsPanel/ArrowBackground");
            this.LogicElementList.Add(this.ArrowBackground);
            this.InfoOverlaySkillsPanel.Children.Add(this.ArrowBackground);
            this.Text = new LogicLabel(this.InfoOverlaySkillsPanel, "/InfoOverlaySkillsPanel/Text");
            this.LogicElementList.Add(this.Text);
            this.InfoOverlaySkillsPanel.Children.Add(this.Text);
            this.Background = new LogicSprite(this.InfoOverlaySkillsPanel, "/InfoOverlaySkillsPanel/Background");
            this.LogicElementList.Add(this.Background);
            this.InfoOverlaySkillsPanel.Children.Add(this.Background);
        }

        #endregion

        #region Overrides of AParsedUserInterfaceBase

        /// <summary>
        /// Empty override; all setup for this class is done in CreateLogicInstances.
        /// </summary>
        protected override void InitializeLogicClass()
        {

        }

        #endregion
    }
}
