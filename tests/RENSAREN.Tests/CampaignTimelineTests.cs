/*
 * Tests of the client visualization. Movement storyboards are driven through Fake objects whose
 * Handle receives each member's name and arguments, and Mover writes those names into one ordered
 * log that the tests compare with the expected sequence. The skill timeline test builds real
 * engine objects, runs them with PlayerLoop and registers its prefab through a static resource
 * loader. Both PlayerLoop and the static prefab and target fields are shared state, so tests using
 * them must not run at the same time and must clear them afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Locomotion;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Turnbased;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationEvents;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.VisualizationFeedback;
using Dalvevio.Unity.ResourceLoading;
using Dalvevio.Unity.Timelines;
using Dalvevio.Unity.Timelines.Triggers;
using RENSAREN.Client.Visualization;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Client.Visualization.Storyboards;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.UnityCommons.Animation;
using RENSAREN.UnityCommons.Effects;
using RENSAREN.UnityCommons.Utilities;
using UnityEngine;
using Xunit;
using CampaignTimelineController = RENSAREN.Client.Visualization.Campaign.TimelineController;
using ITimelineController = RENSAREN.Client.Visualization.Campaign.ITimelineController;
using MissionFlow = RENSAREN.Tests.MissionFlowTests;

namespace RENSAREN.Tests
{
    /// <summary>
    /// xUnit does not run tests of the same collection in parallel, which keeps the shared player
    /// loop and static fields of these tests apart from other Engine tests.
    /// </summary>
    [Collection("Engine")]
    public class CampaignTimelineTests
    {
        // A character whose movement controls are the JAN ones, as the engine's character controller.
        public interface IJanCharacter : IUnityEntityController, IJanCharacterMovementControls { }

        /// <summary>
        /// Bundles the Fake objects of one moving character. Their calls and the started items all
        /// land in Log in the order they happened.
        /// </summary>
        private sealed class Mover
        {
            public readonly List<string> Log = new List<string>();
            // The path is walked on the controller's own spline, which halts at each waypoint until ResumeMove.
            public readonly BSpline<IntVector2D> Spline = new BSpline<IntVector2D>(suspendOnPointReached: true);
            /// <summary>
            /// One Fake serves as both the character controller and its movement controls.
            /// </summary>
            public readonly MissionFlow.Fake<IJanCharacter> Controls = MissionFlow.Fake<IJanCharacter>.New();
            public readonly MissionFlow.Fake<IVisualizationItemFactory> Items = MissionFlow.Fake<IVisualizationItemFactory>.New();
            public readonly MissionFlow.Fake<ITimelineController> Timelines = MissionFlow.Fake<ITimelineController>.New();
            public readonly VisualizationObserver Observer = new VisualizationObserver();
            public readonly Entity Entity = new Entity(5);
            public Func<IntVector2D, bool> SeenAt = position => true;

            public Mover()
            {
                // Every call on the character is logged. MovementControls returns the same Fake,
                // so calls on the controls are logged too.
                Controls.Handle = (name, args) =>
                {
                    Log.Add(name);
                    if (name == "get_MovementControls") return Controls.Obj;
                    if (name == nameof(IJanCharacterMovementControls.MovePath))
                    {
                        Spline.Reset();
                        // MovePath replaces the spline's points with the path in its second
                        // argument, keeping each point's finished flag and grid position.
                        foreach (var p in (IList<CharacterPathPosition>)args[1]) Spline.AddPoint(new PathPosition<IntVector2D>(p.Position, p.Finished, p.GridPosition));
                    }
                    if (name == nameof(IJanCharacterMovementControls.ResumeMove)) Spline.Resume();
                    // The fifth argument of SpecialTransition is its completion callback, and it
                    // is called at once, so a special move finishes inside the call.
                    if (name == nameof(IJanCharacterMovementControls.SpecialTransition)) ((Action)args[4])();
                    return null;
                };
                // Each factory call returns an item that logs a name only once it is started. The
                // speed change logs its second argument, which gives the entries "speed 0" and
                // "speed 1" in the expected logs.
                Items.Handle = (name, args) => name == nameof(IVisualizationItemFactory.CreateMovementSpeedChangeVisualization) ? Item("speed " + args[1])
                    : name == nameof(IVisualizationItemFactory.CreateDetectionSystemUpdateItem) ? Item("detection")
                    : name == nameof(IVisualizationItemFactory.CreateCameraMoveToAndFollowTargetVisualizationItem) ? Item("follow camera")
                    : name == nameof(IVisualizationItemFactory.CreateCameraStopVisualizationItem) ? Item("stop camera") : null;
                // Timeline calls are logged by name, for example DestroyTimelineContainer.
                Timelines.Handle = (name, args) => { Log.Add(name); return null; };
            }

            public IVisualizationItem Item(string name) { return new ActionAsVisualizationItem(() => Log.Add(name)); }

            // As the mission's scene hands the movement event over to the storyboard factory.
            public IVisualizationItem Storyboard(EvaluatedPath path)
            {
                var detection = MissionFlow.Fake<IVisualDetectionSystem>.New();
                // Whether a cell is seen is answered by SeenAt for the cell passed as the first
                // argument.
                detection.Handle = (name, args) => name == nameof(IVisualDetectionSystem.HasOwnEntitiesWithFieldOfViewAt) ? (object)SeenAt((IntVector2D)args[0]) : null;
                var visualEntity = MissionFlow.Fake<RENSAREN.Client.Visualization.IVisualEntity>.New();
                visualEntity.Handle = (name, args) => name == "get_CharacterController" ? Controls.Obj : null;
                var registry = MissionFlow.Fake<IVisualEntityRegistry>.New();
                // The registry returns the one visual entity for any request, and that entity's
                // character controller is the logged Fake.
                registry.Handle = (name, args) => visualEntity.Obj;
                var scene = MissionFlow.Fake<IScene>.New();
                scene.Handle = (name, args) => name == "get_VisualEntityRegistry" ? registry.Obj : name == "get_OwnedEntites" ? new Entity[0]
                    : name == "get_VisualDetectionSystem" ? detection.Obj : name == "get_VisualizationObserver" ? (object)Observer : null;
                var provider = MissionFlow.Fake<IVisualizationItemFactoryProvider>.New();
                provider.Handle = (name, args) => Items.Obj;
                var factory = new MoveCharacterStoryboardFactory(scene.Obj, provider.Obj, Timelines.Obj,
                    new GameObstacleThresholds(new ObstacleThresholds()), new DebugVisualizationFlags());
                // The movement event carries the mover's entity, the path and true.
                return factory.CreateMovementVisualization(new AgentMovementVisualizationEvent(Entity, path, true));
            }

            // Plays the storyboard as the visualization manager does, with the character walking a
            // quarter unit a frame.
            public void Play(IVisualizationItem storyboard, Action started = null)
            {
                storyboard.Start();
                started?.Invoke();
                // The storyboard must finish within 200 frames or the assertion after the loop
                // fails. Moving stops once the spline's end is reached, and the spline halts at
                // each waypoint until ResumeMove resumes it.
                for (var frame = 0; frame < 200 && !storyboard.IsFinished(); frame++)
                    if (!Spline.EndOfSplineReached()) Spline.MoveOnSpline(0.25f);
                Assert.True(storyboard.IsFinished());
            }
        }

        /// <summary>
        /// Each entry is placed in row 0 at x, with its world height set to the cell height. It
        /// gets empty perception, its visualizations or none, and the given link and cell heights.
        /// </summary>
        private static EvaluatedPath Path(Entity entity, params (int x, float linkHeight, float cellHeight, IdentifiableVisualization[] visualizations)[] entries)
        {
            var builder = new EvaluatedPathBuilder(entity).WithLocomotionParameters(null).WithIsAllowedToModifyOverrides(true);
            foreach (var (x, linkHeight, cellHeight, visualizations) in entries)
                builder.Add(new IntVector2D(x, 0), new Vector3D(x, cellHeight, 0), PerceptionResult.Empty, visualizations ?? new IdentifiableVisualization[0],
                    new EvaluatedPathPosition.EvaluatedProperties(linkHeight, cellHeight), null);
            return builder.BuildPath();
        }

        [Fact]
        public void MovementStoryboardWalksThePathStepByStepWithAClimbAndPlaysEachStepsVisualizationsAtItsWaypoint()
        {
            var mover = new Mover();
            var shot = new IdentifiableVisualization(Guid.NewGuid(), mover.Item("shot"));
            // Step 1 carries the shot. The link into cell 2 has a height of 1, which makes the
            // climb.
            var storyboard = mover.Storyboard(Path(mover.Entity, (0, 0, 0, null), (1, 0, 0, new[] { shot }), (2, 1, 1, null), (3, 1, 1, null)));
            // Logging done while the storyboard was created is dropped, so only playback is
            // compared.
            mover.Log.Clear();

            mover.Play(storyboard, () => Assert.True(mover.Observer.MovementInProgress));

            // Each step ends with what it changed in sight, as the cell-by-cell path plays it.
            Assert.Equal(new[]
            {
                "detection",
                "StartMovement", "UpdateStepAudioParameters", "SetNextPositionProperties", "MovePath",
                // at the first waypoint the walk halts for the step's visualizations, then drops its timelines
                "speed 0", "shot", "DestroyTimelineContainer", "detection", "speed 1",
                // the step up is a special move, with both arms free
                "DisableUnarmedOverrideLayer", "SetNextPositionProperties", "SpecialTransition", "detection",
                "RestoreUnarmedOverrideLayer", "SetNextPositionProperties", "EnteringLastMovementTile", "MovePath", "detection",
                "MovementFinished",
            }, mover.Log);
            Assert.False(mover.Observer.MovementInProgress);
        }

        [Fact]
        public void MovementStoryboardPlacesUnseenStepsAtOnceAndFollowsAnAIMoverWithTheCameraWhileItIsSeen()
        {
            // The team component marks the mover as AI controlled, which is what the camera follow
            // depends on.
            var mover = new Mover { SeenAt = position => position.X == 3 };
            mover.Entity.AddComponent(new TeamComponent(new TeamBuilder().SetAIControlled(true).Build()));
            var storyboard = mover.Storyboard(Path(mover.Entity, (0, 0, 0, null), (1, 0, 0, null), (2, 0, 0, null), (3, 0, 0, null), (4, 0, 0, null), (5, 0, 0, null)));
            mover.Log.Clear();

            // Detection entries are filtered out of this log, so only movement and camera entries
            // are compared.
            mover.Play(storyboard);

            // Only cell 3 is seen: the mover is placed on 1 and 2, walks in from 2 to 3 and out to 4, and is placed on 5.
            Assert.Equal(new[]
            {
                "InstantMoveTo", "InstantMoveTo",
                "follow camera", "StartMovement", "UpdateStepAudioParameters", "SetNextPositionProperties", "MovePath", "stop camera",
                "SetNextPositionProperties", "ResumeMove",
                "InstantMoveTo", "MovementFinished",
            }, mover.Log.Where(item => item != "detection"));
        }

        // Timeline prefabs of the test, as the game's resources would hold them.
        private sealed class TimelinePrefabs : Dalvevio.Unity.ResourceLoading.IResourceLoader
        {
            /// <summary>
            /// The dictionary is static and keyed by resource path. Load returns null when a path
            /// is unknown or its object is not of the requested type.
            /// </summary>
            public static readonly Dictionary<string, GameObject> Prefabs = new Dictionary<string, GameObject>();
            public T Load<T>(string path) where T : UnityEngine.Object { return Prefabs.TryGetValue(path, out var prefab) ? prefab as T : null; }
        }

        private sealed class TargetRecorder : AVisualEffect
        {
            /// <summary>
            /// The field is static, so the last executed effect's target is what the test reads.
            /// </summary>
            public static Vector3 Target;
            protected override void Execute() { Target = VisualEffectParameters.TargetWorldPosition; }
        }

        /// <summary>
        /// The static constructor registers the loader once for the whole class, before any test in
        /// it runs.
        /// </summary>
        static CampaignTimelineTests() { UnityResources.AddLoader(new TimelinePrefabs()); }

        [Fact]
        public void SkillTimelineItemRunsItsTimelineToTheEndEffectAndItsContainerIsThenDestroyed()
        {
            // The player loop is reset before the test and again in finally, so frames from other
            // tests neither reach nor follow this one.
            PlayerLoop.Reset();
            try
            {
                // The prefab: an effect reading its parameters at once, and the end effect after a fifth of a second.
                var prefab = new GameObject("shoot");
                prefab.AddComponent<TargetRecorder>();
                var end = new GameObject("end");
                end.transform.parent = prefab.transform;
                end.AddComponent<TimelineEndEffect>();
                // The end effect's child object fires 0.2 seconds after the timeline starts.
                end.AddComponent<TimeoffsetTrigger>().OffsetInSeconds = 0.2f;
                prefab.AddComponent<Timeline>();
                TimelinePrefabs.Prefabs["Timelines/Test/shoot"] = prefab;

                var scene = MissionFlow.Fake<IScene>.New();
                // Cell coordinates are doubled, so cell (3,4) maps to (6,8).
                scene.Handle = (name, args) => name == nameof(IScene.MapCellToWorldCoordinates) ? (object)new Vector2D(((IntVector2D)args[0]).X * 2, ((IntVector2D)args[0]).Y * 2) : null;
                var controller = new CampaignTimelineController(new TimelineFactory(), scene.Obj, null);
                var id = Guid.NewGuid();
                // The item gets the controller, an id for its container and cell (3,4) as both of
                // its cell arguments, and it loads the prefab registered under the same path.
                var item = new ExecuteTimelineVisualizationItem(controller, id, null, null, new IntVector2D(3, 4), new IntVector2D(3, 4), null, "Timelines/Test/shoot", null);

                item.Start();
                PlayerLoop.RunFrames(3);
                Assert.False(item.IsFinished());
                // The map's second coordinate ends up on the world z axis: (6,8) becomes (6, 0,
                // 8).
                Assert.Equal(new Vector3(6, 0, 8), TargetRecorder.Target);
                PlayerLoop.RunFrames(15);
                Assert.True(item.IsFinished());

                // Inactive objects are included in the search. The prefab is excluded, so the
                // single match is the instance the item created.
                var instance = UnityEngine.Object.FindObjectsOfType<Timeline>(true).Single(t => t.gameObject != prefab);
                new DestroyTimelineContainerVisualizationItem(controller, id).Start();
                PlayerLoop.Step();
                // A destroyed Unity object compares equal to null, so the container with the same
                // id was destroyed within one step.
                Assert.True(instance == null);
            }
            finally
            {
                // The prefab dictionary is static, so it is emptied here even when an assertion
                // fails.
                TimelinePrefabs.Prefabs.Clear();
                PlayerLoop.Reset();
            }
        }
    }
}
