using Dalvevio.Unity.NGUI.Interaction;
using RENSAREN.Content.TechArt.GameGUI;
using UnityEngine;
using Xunit;

namespace RENSAREN.Tests
{
    [Collection("Engine")]
    public class ContentTests
    {
        /// <summary>
        /// The world map's whale takes clicks while it is surfaced; then its collider and button
        /// are off until its respawn time has passed and it surfaces again.
        /// </summary>
        [Fact]
        public void TheWorldMapWhaleTakesClicksOnlyWhileItIsSurfaced()
        {
            PlayerLoop.Reset();
            try
            {
                var whale = new GameObject("Whale").AddComponent<WorldMapWhale>();
                whale.boxCollider = whale.gameObject.AddComponent<BoxCollider>();
                whale.button = new GameObject("WhaleButton").AddComponent<UIButton>();
                whale.SurfaceTime = 1;
                whale.RespawnTime = 1;

                PlayerLoop.RunFrames(30);
                Assert.True(whale.boxCollider.enabled && whale.button.isEnabled);
                PlayerLoop.RunFrames(40);
                Assert.False(whale.boxCollider.enabled || whale.button.isEnabled);
                PlayerLoop.RunFrames(70);
                Assert.True(whale.boxCollider.enabled && whale.button.isEnabled);
            }
            finally
            {
                PlayerLoop.Reset();
            }
        }
    }
}
