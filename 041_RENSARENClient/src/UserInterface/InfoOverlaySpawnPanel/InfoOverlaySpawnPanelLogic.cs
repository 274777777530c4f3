/*
 * Builds a fixed tree of logic adapters for a smaller overlay panel: a root panel plus three
 * children (two sprites and a label). The constructor hands a resource path and the AssetBundle to
 * the base class, then CreateLogicInstances builds the root and sets it as the base Panel. Each
 * child is tied to the root both as constructor parent and as an entry in its Children list. Only
 * the children go into LogicElementList.
 */
using UnityEngine;
using System.Collections.Generic;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using RENSAREN.Client.Interfaces.UserInterface.InfoOverlaySpawnPanel;

namespace RENSAREN.Client.UserInterface.InfoOverlaySpawnPanel
{
    /// <summary>
    /// Implementation of <see cref="AParsedUserInterfaceBase"/> from parent-child structure
    /// </summary>
    public class InfoOverlaySpawnPanelLogic : AParsedUserInterfaceBase, IInfoOverlaySpawnPanel
    {
        #region Variables

        /// <summary>
        /// Root element: created with a null parent and never added to LogicElementList.
        /// </summary>
        private ILogicPanel _InfoOverlaySpawnPanel;

        /// <summary>
        /// These stay null until the constructor body calls CreateLogicInstances.
        /// </summary>
        private ILogicSprite _Border;
        private ILogicLabel _Text;
        private ILogicSprite _Background;

        #endregion

        #region Properties

        /// <summary>
        /// Adapter to a LogicElement in a MonoBehaviour parent-child structure
        /// </summary>
        public ILogicPanel InfoOverlaySpawnPanel
        {
            get { return _InfoOverlaySpawnPanel; } private set { _InfoOverlaySpawnPanel = value; }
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
        /// The base constructor finishes before CreateLogicInstances, so these adapters do not
        /// exist while the base runs.
        /// </summary>
        public InfoOverlaySpawnPanelLogic(AssetBundle source)
            : base("UserInterface/CombatUI/Panels/InfoOverlaySpawnPanel", source)
        {
            this.CreateLogicInstances();
        }

        #endregion

        #region Methods

        private void CreateLogicInstances()
        {
            // A fresh list, so after this method it holds three entries: Border 0, Text 1,
            // Background 2.
            this.LogicElementList = new List<ILogicElement>();

            // All four paths share the "/InfoOverlaySpawnPanel/" prefix, and the root's path
            // repeats the panel name.
            this.InfoOverlaySpawnPanel = new LogicPanel(null,"/InfoOverlaySpawnPanel/InfoOverlaySpawnPanel");
            this.Panel = this.InfoOverlaySpawnPanel;

            // Same three steps per child: parent set to the root, added to LogicElementList, added
            // to the root's Children.
            this.Border = new LogicSprite(this.InfoOverlaySpawnPanel, "/InfoOverlaySpawnPanel/Border");
            this.LogicElementList.Add(this.Border);
            this.InfoOverlaySpawnPanel.Children.Add(this.Border);
            this.Text = new LogicLabel(this.InfoOverlaySpawnPanel, "/InfoOverlaySpawnPanel/Text");
            this.LogicElementList.Add(this.Text);
            this.InfoOverlaySpawnPanel.Children.Add(this.Text);
            this.Background = new LogicSprite(this.InfoOverlaySpawnPanel, "/InfoOverlaySpawnPanel/Background");
            this.LogicElementList.Add(this.Background);
            this.InfoOverlaySpawnPanel.Children.Add(this.Background);
        }

        #endregion

        #region Overrides of AParsedUserInterfaceBase

        /// <summary>
        /// Empty override; element setup lives in CreateLogicInstances.
        /// </summary>
        protected override void InitializeLogicClass()
        {

        }

        #endregion
    }
}
