/*
 * Debug menu tab that lists the missions QuickStartCommand can start, taken from the .unity3d
 * files in the streaming-assets levels folder for the current campaign platform. After a command
 * runs, it switches the debug menu back to the console tab.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using RENSAREN.Client.Commands;
using UnityEngine;

namespace RENSAREN.Client.Debugging.Modules
{
    public class QuickStartDebugModule : AListOfCommandParametersDebugMenu<QuickStartCommand>
    {
        private readonly IDebugMenu mDebugMenu;

        public QuickStartDebugModule(ConsoleModule consoleWindow, IDebugMenu debugMenu) : base(consoleWindow)
        {
            mDebugMenu = debugMenu;
        }

        protected override List<string> GetAvailableParameters()
        {
            // The folder is streamingAssetsPath/levels/<Platform>/. If that folder does not exist,
            // Directory.GetFiles throws.
            var searchDirectory = Path.Combine(Application.streamingAssetsPath, string.Format("levels/{0}/", RuntimePlatforms.CampaignRuntimePlatform.Instance.Platform));
            // Subfolders are not searched, and names lose their extension, so "level.unity3d" is
            // listed as "level".
            var allMissions = Directory.GetFiles(searchDirectory, "*.unity3d", SearchOption.TopDirectoryOnly).
                Select(Path.GetFileNameWithoutExtension);

            return allMissions.ToList();
        }

        protected override void OnExecuted(string command)
        {
            // Selects the console tab so the quick-start command's output is in view.
            mDebugMenu.SetActiveTab(ConsoleWindow);
        }
    }
}
