using Dalvevio.Unity.Utilities;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace RENSAREN.Tests
{
    [CollectionDefinition("Engine", DisableParallelization = true)]
    public class EngineCollection
    {
    }

    [Collection("Engine")]
    public class EngineLoopTests
    {
        [Fact]
        public void LoadLevelStartsItsCoroutineAndLoadsTheSceneAFrameLater()
        {
            PlayerLoop.Reset();
            string loaded = null;
            System.Action<Scene, LoadSceneMode> onLoaded = (scene, mode) => loaded = scene.name;
            SceneManager.sceneLoaded += onLoaded;
            try
            {
                var loader = new GameObject("loader").AddComponent<LoadLevel>();
                loader.LevelName = "WorldMap";

                PlayerLoop.Step();
                Assert.Null(loaded);
                PlayerLoop.RunFrames(3);
                Assert.Equal("WorldMap", loaded);
                Assert.Equal("WorldMap", SceneManager.GetActiveScene().name);
            }
            finally
            {
                SceneManager.sceneLoaded -= onLoaded;
                PlayerLoop.Reset();
            }
        }
    }
}
