#region Using Directives

using System.Collections.Generic;

using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.CreatedUI;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicUIElements;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements;

using RENSAREN.Client.Interfaces.Configuration;
using RENSAREN.Client.Interfaces.UserInterface.LoadingProgressPanel;
using RENSAREN.Core.Compability.Logging;

using UnityEngine;

#endregion

namespace RENSAREN.Client.UserInterface.LoadingProgressPanel
{
    /// <summary>
    /// Panel to display loading progress, e.g. assetbundle loading.
    /// </summary>
    public class LoadingProgressPanelLogic : AParsedUserInterfaceBase, ILoadingProgressPanel
    {
        /// <summary>
        /// Gets the loading progress panel.
        /// </summary>
        public ILogicPanel LoadingProgressPanel { get; private set; }

        /// <summary>
        /// Gets or sets the progress background.
        /// </summary>
        /// <value>The progress background.</value>
        public ILogicSprite ProgressBackground { get; private set; }

        /// <summary>
        /// Gets or sets the progress.
        /// </summary>
        /// <value>The progress.</value>
        public ILogicSprite Progress { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="LoadingProgressPanelLogic"/> class.
        /// </summary>
        public LoadingProgressPanelLogic(AssetBundle source) : base("UserInterface/MetaUI/Panels/LoadingProgressPanel", source)
        {
            CreateLogicInstances();
        }

        /// <summary>
        /// Creates the logic instances.
        /// </summary>
        private void CreateLogicInstances()
        {
            LogicElementList = new List<ILogicElement>();

            // The panel has no parent and is the root assigned to Panel; the sprites below are
            // created as its children.
            LoadingProgressPanel = new LogicPanel(null, "/LoadingProgressPanel/LoadingProgressPanel");
            Panel = LoadingProgressPanel;

            ProgressBackground = new LogicSprite(LoadingProgressPanel, "/LoadingProgressPanel/ProgressBackground");
            LogicElementList.Add(ProgressBackground);
            LoadingProgressPanel.Children.Add(ProgressBackground);
            Progress = new LogicSprite(LoadingProgressPanel, "/LoadingProgressPanel/Progress");
            LogicElementList.Add(Progress);
            LoadingProgressPanel.Children.Add(Progress);
        }

        /// <summary>
        /// Initializes the logic class.
        /// </summary>
        protected override void InitializeLogicClass()
        {
        }

        /// <summary>
        /// Sets the data.
        /// </summary>
        public void SetData(IUiConfiguration uiConfig)
        {
            // The offset is logged before the check, so a zero value still shows up in the log
            // even though it changes nothing.
            Logger.Info("LoadingProgressPanelLogic.SetData(): {0}", uiConfig.LoadingScreenProgressDisplayOffset);
            // Zero means "keep the prefab layout"; any other value replaces only the Y coordinate
            // of both sprites, keeping X and Z.
            if (uiConfig.LoadingScreenProgressDisplayOffset != 0)
            {
                var progressBackground = ProgressBackground.LocalPosition;
                // Background and bar receive the same Y so the bar stays drawn over its
                // background; moving only one would separate them.
                ProgressBackground.LocalPosition = new Vector3(progressBackground.x, uiConfig.LoadingScreenProgressDisplayOffset, progressBackground.z);
                var progress = Progress.LocalPosition;
                Progress.LocalPosition = new Vector3(progress.x, uiConfig.LoadingScreenProgressDisplayOffset, progress.z);
            }
        }
    }
}
