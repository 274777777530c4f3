using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

namespace RENSAREN.Tests
{
    /// <summary>
    /// The online client's start as the README's start command runs it: GameClientUnityLauncher on
    /// a GameObject of its own, the stand-in engine's frames stepped, the data read from a copy of
    /// the shipped UnityStandInData. A configuration file that is no configuration ends the chain in
    /// the launcher's own error log. (A good one takes the chain on to the loading screen, whose
    /// panels find none of their parts in the blank placeholders of the missing art: README.)
    /// </summary>
    [Collection("Engine")]
    public class StartTests
    {
        [Fact]
        public void BrokenConfigurationEndsInTheLaunchersErrorLog()
        {
            List<string> log = RunStart("<BaseConfiguration><ServerAddress>", "Error while loading configuration");

            Assert.Contains(log, line => line.Contains("GameClientUnityLauncher: Error while loading configuration"));
            Assert.DoesNotContain(log, line => line.Contains("Connecting to game server"));
        }

        /// <summary>
        /// Runs the start on a copy of the shipped data (its configuration replaced when one is
        /// given) until a line holding stopAt is logged (at most ten seconds of frames, each frame
        /// giving the loads on other threads a moment) and returns every line the engine logged.
        /// </summary>
        private static List<string> RunStart(string clientBaseConfig, string stopAt)
        {
            Type launcher = Type.GetType("RENSAREN.Client.GameClientUnityLauncher, RENSAREN.Client");
            Assert.True(launcher != null, "GameClientUnityLauncher is not built (pending.txt)");

            string data = Path.Combine(Path.GetTempPath(), "StartTests-" + Guid.NewGuid().ToString("N"));
            CopyFolder(Path.Combine(RepositoryRoot(), "041_RENSARENClient", "UnityStandInData"), data);
            if (clientBaseConfig != null)
            {
                File.WriteAllText(Path.Combine(data, "Resources", "Mobile_Access_TMP", "clientBaseConfig.xml"), clientBaseConfig);
            }

            var log = new List<string>();
            Application.LogCallback record = (text, stackTrace, type) => { lock (log) log.Add(text); };
            string before = Environment.GetEnvironmentVariable("UNITY_STANDIN_DATA");
            Environment.SetEnvironmentVariable("UNITY_STANDIN_DATA", data);
            Application.logMessageReceived += record;
            PlayerLoop.Reset();
            // Loaded text stays cached by its path, so the previous run's configuration would be read.
            foreach (UnityEngine.Object asset in Resources.FindObjectsOfTypeAll(typeof(TextAsset)))
            {
                Resources.UnloadAsset(asset);
            }
            try
            {
                new GameObject(launcher.Name).AddComponent(launcher);
                PlayerLoop.Run(1000, () =>
                    {
                        Thread.Sleep(10);
                        lock (log) return log.Exists(line => line.Contains(stopAt));
                    });
            }
            finally
            {
                PlayerLoop.Reset();
                Application.logMessageReceived -= record;
                Environment.SetEnvironmentVariable("UNITY_STANDIN_DATA", before);
                Directory.Delete(data, true);
            }
            lock (log) return new List<string>(log);
        }

        private static string RepositoryRoot()
        {
            var folder = new DirectoryInfo(AppContext.BaseDirectory);
            while (!File.Exists(Path.Combine(folder.FullName, "RENSAREN.Client.csproj")))
            {
                folder = folder.Parent;
            }
            return folder.FullName;
        }

        private static void CopyFolder(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (string file in Directory.GetFiles(from))
            {
                File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
            }
            foreach (string folder in Directory.GetDirectories(from))
            {
                CopyFolder(folder, Path.Combine(to, Path.GetFileName(folder)));
            }
        }
    }
}
