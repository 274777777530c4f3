/*
 * Checks behaviour that needs the engine loop: when LoadLevel loads its scene, how a drop onto a
 * filled slot swaps items, and when a timeline runs its timed and event-triggered effects. The
 * tests share PlayerLoop and scene state, so each resets the loop before and after running, and
 * every class in the Engine collection runs without parallelism.
 */
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.ExtensionComponents.DragAndDrop;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ExtensionComponents.DragAndDrop;
using Dalvevio.Unity.Utilities;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace RENSAREN.Tests
{
    /// <summary>
    /// Tests in this collection are not run in parallel, so no two of them drive the shared
    /// PlayerLoop at the same time.
    /// </summary>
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
            // The handler is removed in finally, so a failed assertion does not leave it
            // subscribed for later tests.
            SceneManager.sceneLoaded += onLoaded;
            try
            {
                var loader = new GameObject("loader").AddComponent<LoadLevel>();
                loader.LevelName = "WorldMap";

                // Start runs in the first frame; the coroutine asks for the load in the second,
                // and the engine loads a scene asked for at the start of the next frame.
                PlayerLoop.RunFrames(2);
                Assert.Null(loaded);
                // The third frame performs the load that the coroutine asked for in the second.
                PlayerLoop.Step();
                Assert.Equal("WorldMap", loaded);
                Assert.Equal("WorldMap", SceneManager.GetActiveScene().name);
            }
            finally
            {
                SceneManager.sceneLoaded -= onLoaded;
                PlayerLoop.Reset();
            }
        }
        // Two filled slots: dropping the first slot's item onto the second, with the swap agreed,
        // puts the displaced item into the first slot, so each slot ends up holding the other's.
        [Fact]
        public void SwapDropMovesTheDisplacedItemIntoTheDroppersOldSlot()
        {
            PlayerLoop.Reset();
            try
            {
                // Each slot accepts every drop and agrees to every swap.
                DropTarget Slot(string name)
                {
                    var slot = new GameObject(name).AddComponent<DropTarget>();
                    slot.ComponentLogic = new DropTargetLogic();
                    slot.ComponentLogic.OnIsValidDropOperation += args => true;
                    slot.ComponentLogic.OnShouldSwapOperation += args => true;
                    return slot;
                }
                Dragable Item(string name, DropTarget owner)
                {
                    var item = new GameObject(name).AddComponent<Dragable>();
                    item.ComponentLogic = new DragableLogic();
                    item.Owner = owner;
                    return item;
                }
                DropTarget first = Slot("first"), second = Slot("second");
                Dragable dropped = Item("dropped", first), displaced = Item("displaced", second);

                // A mouse-up drop of the first slot's item onto the second slot.
                second.InvokeOnDragDrop(new DropArguments
                {
                    Actors = new DragObjectArguments { Source = dropped.DragAndDropLogic, Target = second.DragAndDropLogic },
                    Type = DropType.MouseUp
                });

                Assert.Same(dropped, second.CurrentContainedDragable);
                Assert.Same(displaced, first.CurrentContainedDragable);
                Assert.Same(first, displaced.Owner);
            }
            finally
            {
                PlayerLoop.Reset();
            }
        }

            /// <summary>
            /// Records its object name and Time.time to two decimals each time it is executed, so a
            /// test can check both order and timing.
            /// </summary>
            private sealed class RecordingEffect : MonoBehaviour, Dalvevio.Unity.Timelines.Interfaces.IVisualEffect
        {
            public System.Collections.Generic.List<string> Log;
            public void Execute(Dalvevio.Unity.Timelines.Interfaces.ITimeline owningTimeline, object programmingEnvironment) { Log.Add(name + "@" + Time.time.ToString("0.00")); }
            public void ResetAndDeactivate() { }
        }

        [Fact]
        public void TimelineStartsItsTimedEffectsInOffsetOrderAndItsEventEffectsOnTheirEvent()
        {
            PlayerLoop.Reset();
            try
            {
                var log = new System.Collections.Generic.List<string>();
                var root = new GameObject("timeline");
                // The late effect is added before the early one, so the expected order can only
                // come from the offsets, not from child order.
                foreach (var (name, offset) in new[] { ("late", 0.5f), ("early", 0.1f) })
                {
                    var child = new GameObject(name);
                    child.transform.parent = root.transform;
                    child.AddComponent<RecordingEffect>().Log = log;
                    child.AddComponent<Dalvevio.Unity.Timelines.Triggers.TimeoffsetTrigger>().OffsetInSeconds = offset;
                }
                var onEvent = new GameObject("onHit");
                onEvent.transform.parent = root.transform;
                onEvent.AddComponent<RecordingEffect>().Log = log;
                onEvent.AddComponent<Dalvevio.Unity.Timelines.Triggers.EventReachedTrigger>().Event = "hit";
                // Awake scans the children for effects, as on a timeline prefab.
                var timeline = root.AddComponent<Dalvevio.Unity.Timelines.Timeline>();

                // Before StartTimeline the event effect does not run.
                timeline.FireEvent("hit");
                Assert.Empty(log);
                timeline.StartTimeline();
                PlayerLoop.RunFrames(60);
                // Fired after the timed effects, the event effect logs third.
                timeline.FireEvent("hit");

                Assert.Equal(new[] { "early", "late", "onHit" }, log.ConvertAll(entry => entry.Split('@')[0]));
                // The late effect runs no earlier than its 0.5-second offset.
                Assert.True(float.Parse(log[1].Split('@')[1], System.Globalization.CultureInfo.InvariantCulture) >= 0.5f);
            }
            finally
            {
                PlayerLoop.Reset();
            }
        }
    }
}
