/*
 * Tests the client's visualization pipeline one piece at a time: the continuous and storyboard
 * queues, the command queue, forced movement and camera calculations, the highlighting
 * controllers, and the ordering of a mission end. Interfaces are faked with Fake<T> from
 * MissionFlowTests, whose Handle lambda gets each member's name and arguments and returns the
 * result, whose Obj is the instance handed to the code, and whose Calls list the names of the
 * calls it received. StepItem gives the queue tests items that log when they start and finish only
 * when the test says so.
 */
using System;
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations.Quataza;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Camera;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Noise;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.Trigger;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing.Verification;
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Mission;
using RENSAREN.Client.Selection;
using RENSAREN.Client.UserInterface;
using RENSAREN.Client.Visualization;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Client.Visualization.Picker;
using RENSAREN.Client.Visualization.Picker.Highlighting;
using RENSAREN.Client.Visualization.Effects;
using RENSAREN.Client.Visualization.Storyboards;
using RENSAREN.Client.Visualization.Storyboards.VisualizationProcessing;
using RENSAREN.Client.ViewModels;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.Core.Compatibility.Time;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationFeedback;
using Xunit;
using static RENSAREN.Tests.MissionFlowTests; // Fake<T>

namespace RENSAREN.Tests
{
    /// <summary>
    /// In xUnit, tests in the same named collection never run in parallel with one another.
    /// </summary>
    [Collection("Engine")] // VisualizeMissionEnd sends on MissionInstance.Messaging, which is shared
    public class VisualizationTests
    {
        /// <summary>
        /// An item that logs its name when Start runs, optionally throws right after logging,
        /// reports finished only once a test sets Done, and never allows a timeout.
        /// </summary>
        private sealed class StepItem : IVisualizationItem
        {
            private readonly string mName;
            private readonly List<string> mLog;
            private readonly bool mThrows;
            /// <summary>
            /// Public so the test decides when the running item ends.
            /// </summary>
            public bool Done;

            public StepItem(string name, List<string> log, bool throws = false)
            {
                mName = name;
                mLog = log;
                mThrows = throws;
            }

            public void Start()
            {
                mLog.Add(mName);
                // The name is logged before the throw, so the log shows the failing item was
                // started.
                if (mThrows) throw new InvalidOperationException(mName);
            }

            public bool IsFinished() { return Done; }
            public bool IsAllowedToTimeout() { return false; }
        }

        [Fact]
        public void ContinuousQueuePlaysItemsOneAfterAnotherAndSkipsOneThatFails()
        {
            var log = new List<string>();
            var first = new StepItem("first", log);
            var broken = new StepItem("broken", log, throws: true);
            var last = new StepItem("last", log);
            var queue = new ContinuousVisualizationItemQueue();
            queue.Enqueue(first);
            queue.Enqueue(broken);
            queue.Enqueue(last);
            var tick = new DeltaTime(0.1f, 0.1f);

            // The queue does nothing until Start is called.
            queue.Update(tick);
            Assert.Empty(log);

            queue.Start();
            queue.Update(tick);
            // While the first item is unfinished, further updates neither start it again nor move
            // on.
            queue.Update(tick);
            Assert.Equal(new[] { "first" }, log);
            Assert.Same(first, queue.CurrentVisualizationItem);

            // Once the first one is over, the failing item is dropped and the last one starts in
            // the same tick.
            first.Done = true;
            queue.Update(tick);
            Assert.Equal(new[] { "first", "broken", "last" }, log);
            Assert.Same(last, queue.CurrentVisualizationItem);

            queue.Stop();
            last.Done = true;
            // After Stop the queue does not advance: the finished last item stays current.
            queue.Update(tick);
            Assert.Same(last, queue.CurrentVisualizationItem);
        }

        [Fact]
        public void StoryboardQueueRunsItsItemsInOrderAndReachesItsCallbackPastAFailingItem()
        {
            var log = new List<string>();
            var inner = new VisualizationQueue();
            inner.Enqueue(new ActionAsVisualizationItem(() => log.Add("inner")));
            var storyboard = new VisualizationQueue();
            // The throwing action sits between the first and the nested queue; the expected log
            // shows it is skipped while everything after it still runs.
            storyboard.Enqueue(new ActionAsVisualizationItem(() => log.Add("one")))
                      .Enqueue(new ActionAsVisualizationItem(() => throw new InvalidOperationException("broken")))
                      .Enqueue(inner)
                      .Enqueue(new ActionAsVisualizationItem(() => log.Add("two")));

            bool ended = false;
            // All items here are plain actions, so Execute runs them and reaches the callback
            // before it returns, which lets the asserts follow right away.
            storyboard.Execute(() => ended = true);

            Assert.Equal(new[] { "one", "inner", "two" }, log);
            Assert.True(ended);

            bool emptyEnded = false;
            // An empty queue calls its callback immediately.
            new VisualizationQueue().Execute(() => emptyEnded = true);
            Assert.True(emptyEnded);
        }

        [Fact]
        public void CommandQueueHandsOutExpectedCommandsInOrderAndCountsOnlyThoseHandedOut()
        {
            var queue = new CommandQueue();
            var a = new ExpectedCommand();
            var b = new ExpectedCommand();
            queue.Enqueue(a);
            queue.Enqueue(b);

            // Peek returns the head without removing it, so a still comes out first on Dequeue.
            Assert.Same(a, queue.Peek());
            Assert.Same(a, queue.Dequeue());
            Assert.Same(b, queue.Dequeue());
            // Dequeue on an empty queue returns null, while Peek on an empty queue throws.
            Assert.Null(queue.Dequeue());
            // Counter counts only the two commands actually handed out, not the Dequeue that
            // returned null; Count is what is still waiting.
            Assert.Equal(2, queue.Counter);
            Assert.Equal(0, queue.Count);
            Assert.Throws<InvalidOperationException>(() => queue.Peek());
        }

        // An agent pushed over several time steps falls in the first and collides in the second;
        // its forced movement keeps both events.
        [Fact]
        public void ForcedMovementKeepsEventsOfEveryTimeStepOfAnAgent()
        {
            var slices = new TimeKeysToTimeSlices();
            // The outer index is the time step and the inner one the agent, so both events belong
            // to agent 7, at steps 0 and 1.
            slices[0][7].AddEffectFeedback(new FallDownEffectFeedback());
            slices[1][7].AddEffectFeedback(new CollisionEffectFeedback());

            // Assert.Single requires both steps to fold into one configuration for agent 7 instead
            // of one per step.
            var configuration = Assert.Single(new ForcedMovementConfigurationFactory(null)
                .CreateForceMovementConfigurations(new EffectFeedback(slices, 7, null, null)));

            Assert.True(configuration.IncludesFallDown);
            Assert.True(configuration.IncludesSquash);
        }

        // The pop runs once with the context's zoom turned off and once with no snapshot numbers:
        // the second one zooms as configured, and the first one's result keeps its zoom off.
        [Fact]
        public void PopCameraSnapshotContextNumbersHoldOnlyForTheirOwnRun()
        {
            var calculation = new PopCameraSnapshotCalculation();
            var source = new Entity(1);
            var noZoom = new TriggerActivityContext(new Dictionary<string, float>(), new Dictionary<string, string>());
            // A SnapshotZoom of 0 turns zoom off for this run only.
            noZoom.AddNumber(ContextEntries.SnapshotZoom, 0);
            var results = new CalculationResultQueueBuilder(source);
            calculation.ApplyTo(new ActivityParametersBuilder().WithSource(source).WithTriggerActivityContext(noZoom).WithCalculationResultBuilder(results).Build());
            // Both runs add to the same result builder, so the second run follows the first in one
            // result queue.
            calculation.ApplyTo(new ActivityParametersBuilder().WithSource(source).WithTriggerActivityContext(NullTriggerActivityContext.Instance).WithCalculationResultBuilder(results).Build());

            var zooms = new List<bool>();
            var factory = Fake<IVisualizationItemFactory>.New();
            // The factory reads the zoom from the snapshot config in args[1] and returns no item.
            factory.Handle = (name, args) => { zooms.Add(((PopCameraSnapshotConfig)args[1]).Zoom); return null; };
            results.Build().CreateVisualizationItem(factory.Obj);

            // false then true: the second run, with an empty context, uses the configured zoom and
            // is unaffected by the first run's 0.
            Assert.Equal(new[] { false, true }, zooms);
        }

        // A trickshot camera move whose context asks to follow, then one with no movement type:
        // the second one moves as configured.
        [Fact]
        public void TrickshotCameraMovementTypeFromTheContextHoldsOnlyForItsOwnActivation()
        {
            // MoveTo is the configured default, which the second activation must fall back to.
            var calculation = new TrickshotMoveCameraToFitTargetsPositionCalculation { MovementType = CameraMovementType.MoveTo };
            var source = new Entity(1);
            var follow = new TriggerActivityContext(new Dictionary<string, float>(), new Dictionary<string, string>());
            // The context carries the movement type as a number, cast from the enum.
            follow.AddNumber(ContextEntries.Value, (int)CameraMovementType.Follow);
            var results = new CalculationResultQueueBuilder(source);
            foreach (var context in new ITriggerActivityContext[] { follow, NullTriggerActivityContext.Instance })
                calculation.ApplyTo(new ActivityParametersBuilder().WithSource(source).WithGameworldInstance(new GameworldInstance())
                    .WithTargetPosition(IntVector2D.InvalidVector).WithTriggerActivityContext(context).WithCalculationResultBuilder(results).Build());

            var factory = Fake<IVisualizationItemFactory>.New();
            results.Build().CreateVisualizationItem(factory.Obj);

            // The factory's Calls hold the names in order: follow for the first activation, plain
            // move-to for the second.
            Assert.Equal(new[] { "CreateCameraMoveToAndFollowTargetVisualizationItem", "CreateCameraMoveToTargetVisualizationItem" }, factory.Calls);
        }

        // With a target chosen, the pointer moving onto another entity reaches the active target
        // highlighting, which marks that entity hovered and highlights it.
        [Fact]
        public void ActiveTargetHighlightingFollowsThePointerOntoAnEntity()
        {
            var hovered = Fake<IVisualEntity>.New();
            hovered.Handle = (name, args) => name == "get_Entity" ? new Entity(2) : null;
            var converter = Fake<IMousePositionConverter>.New();
            // Whatever position comes in, the converter answers with a pointer position on the
            // hovered visual entity.
            converter.Handle = (name, args) => PointerPosition.Create((Vector2D)args[0], null, hovered.Obj, null);
            var tracker = new PointerTracker(converter.Obj, Fake<IOverGuiCheck>.New().Obj);

            var skill = Fake<IActiveSkill>.New();
            var activeEntity = Fake<IActiveEntity>.New();
            // The active entity belongs to the local player and has a skill selected.
            activeEntity.Handle = (name, args) => name == "get_IsControlledByMyPlayer" ? true : name == "get_ActiveSkill" ? skill.Obj : null;
            var target = Fake<ISelectedTarget>.New();
            // The current target's visual entity is a separate fake, so the hovered entity is a
            // different one.
            target.Handle = (name, args) => name == "get_VisualEntity" ? Fake<IVisualEntity>.New().Obj : null;
            var hoveredEntities = new List<object>();
            var selection = Fake<ISelection>.New();
            selection.Handle = (name, args) =>
            {
                if (name == nameof(ISelection.SetHoveredEntity)) hoveredEntities.Add(args[0]);
                return name == "get_CurrentTarget" ? target.Obj : name == "get_ActiveEntity" ? activeEntity.Obj : null;
            };
            var highlighted = new List<object>();
            var highlighter = Fake<IEntityHighlighter>.New();
            highlighter.Handle = (name, args) => { if (name == nameof(IEntityHighlighter.Highlight)) highlighted.Add(args[0]); return null; };

            var controller = new ActiveTargetHighlightingController(activeEntity.Obj, tracker, highlighter.Obj);
            // The selection is passed in only here, after construction.
            controller.Initialize(selection.Obj);
            // One pointer update has to reach both the selection and the highlighter.
            tracker.Update(new Vector2D(3, 4));

            // Exactly one SetHoveredEntity call and one Highlight call, both with the hovered
            // visual entity.
            Assert.Equal(new object[] { hovered.Obj }, hoveredEntities);
            Assert.Equal(new object[] { hovered.Obj }, highlighted);
        }

        // With the pointer on a cell whose noise no enemy hears, the player picks a target whose
        // skill result is loud next to a seen enemy: that enemy is marked as hearing it.
        [Fact]
        public void NoiseMarksOfAPickedTargetComeFromThatTargetsSkillResult()
        {
            var near = new IntVector2D(2, 2);
            var enemy = new Entity(2);
            enemy.AddComponent(new HearingComponent());
            // The enemy stands on the cell that the noise fake below treats as heard.
            enemy.AddComponent(new PositionComponent(near, new IntVector2D(0, 1)));
            var viewer = new Entity(1);
            var fieldOfView = new FieldOfViewComponent();
            fieldOfView.VisibleAgents.Add(enemy);
            viewer.AddComponent(fieldOfView);
            // The viewer's team contains only the viewer, and its field of view contains the
            // enemy.
            viewer.AddComponent(new TeamComponent(new TeamBuilder().WithMembers(viewer).Build()));
            var environment = new Entity(0);
            environment.AddComponent(new TeamInfoComponent());

            // Builds a successful skill result whose only noise is a local one of range 1 at the
            // given cell.
            ActivityEvaluationResult Loud(IntVector2D at) => new ActivityEvaluationResult
            {
                SkillWasSuccessful = true,
                NoiseInformation = new Dictionary<NoiseType, List<NoiseInfo>> { { NoiseType.Local, new List<NoiseInfo> { new NoiseInfo { Position = at, NoiseRange = 1 } } } },
            };
            var character = Fake<ICharacterViewModel>.New();
            var enemyVisual = Fake<IVisualEntity>.New();
            enemyVisual.Handle = (name, args) => name == "get_Entity" ? enemy : name == "get_CharacterViewModel" ? character.Obj : null;
            var pickedResult = Loud(near);
            EventHandler mouseResultChanged = null, targetChanged = null;
            var skill = Fake<IActiveSkill>.New();
            skill.Handle = (name, args) =>
            {
                if (name == "add_OnMousePositionSkillResultChanged") mouseResultChanged = (EventHandler)args[0];
                // The result under the pointer is at (40, 40), far from the enemy, while the
                // picked target's result is at the enemy's cell.
                return name == "get_Skill" ? new SkillDefinition() : name == "get_LastMousePositionEvaluatorResult" ? Loud(new IntVector2D(40, 40))
                    : name == "get_SuccessfullTargets" ? new Dictionary<IGenericVisualEntity, ActivityEvaluationResult> { { enemyVisual.Obj, pickedResult } } : null;
            };
            var activeEntity = Fake<IActiveEntity>.New();
            activeEntity.Handle = (name, args) => name == "get_Entity" ? viewer : name == "get_ActiveSkill" ? skill.Obj : null;
            var target = Fake<ISelectedTarget>.New();
            target.Handle = (name, args) =>
            {
                if (name == "add_OnTargetChanged") targetChanged = (EventHandler)args[0];
                return name == "get_VisualEntity" ? enemyVisual.Obj : null;
            };
            var selection = Fake<ISelection>.New();
            selection.Handle = (name, args) => name == "get_IsBusy" ? new ObservableBool(false) : name == "get_CurrentTarget" ? target.Obj : name == "get_ActiveEntity" ? activeEntity.Obj : null;
            var noise = Fake<INoiseSystem>.New();
            // Hearing is true only when the position argument equals the enemy's cell.
            noise.Handle = (name, args) => name == nameof(INoiseSystem.DoesEntityHear) && ((IntVector2D)args[1]).Equals(near);
            var gameworld = Fake<IGameworldInstance>.New();
            gameworld.Handle = (name, args) => name == "get_EnvironmentEntity" ? environment : name == "get_NoiseSystem" ? noise.Obj : null;
            var registry = Fake<IVisualEntityRegistry>.New();
            // TryGet writes the enemy's visual entity into its out argument and reports success.
            registry.Handle = (name, args) => { if (name == "TryGet") args[1] = enemyVisual.Obj; return name == "TryGet"; };

            var controller = new GridCellHighlightingController(null, new PointerTracker(Fake<IMousePositionConverter>.New().Obj, Fake<IOverGuiCheck>.New().Obj), activeEntity.Obj,
                new NoiseHighlighter(activeEntity.Obj, registry.Obj, gameworld.Obj));
            controller.Initialize(selection.Obj);
            // Raising the captured handler runs the pointer-result pass, which has to leave the
            // enemy's character untouched.
            mouseResultChanged(null, EventArgs.Empty); // the pointer's cell: nothing drawn, the team's views read
            // The target-changed pass uses the picked target's result at the enemy's cell, so the
            // enemy hears it.
            targetChanged(null, EventArgs.Empty);

            // A single call with True shows the mark came only from the picked target's result.
            Assert.Equal(new[] { "UpdateHearedByActivity(True)" }, character.Calls);
        }

        // A mission end plays its storyboard, then hands the end to the battle state, and only then
        // stops the queue.
        [Fact]
        public void MissionEndReachesTheBattleStateBeforeTheQueueStops()
        {
            var storyboards = Fake<RENSAREN.Client.Interfaces.Visualization.Storyboards.IStoryboardFactory>.New();
            // Every storyboard the manager asks for is a new, empty queue.
            storyboards.Handle = (name, args) => new VisualizationQueue();
            var bookKeeper = Fake<RENSAREN.ServerClientCommons.Interfaces.Gameworld.Feedback.IGameworldPresentationSystem>.New();
            var queue = new RENSAREN.Client.Visualization.Storyboards.TurnbasedContinuosVisualizationItemQueue();
            var manager = new VisualizationManager(
                Fake<RENSAREN.UnityCommons.Interfaces.Visualization.Camera.ICameraController>.New().Obj,
                Fake<RENSAREN.Client.Interfaces.Visualization.Agents.IVisualEntityFactory>.New().Obj,
                storyboards.Obj,
                Fake<RENSAREN.Client.Interfaces.Visualization.IScene>.New().Obj,
                queue,
                Fake<IDisposable>.New().Obj,
                Fake<RENSAREN.Client.Interfaces.Visualization.Picker.ISelectionVisualization>.New().Obj,
                Fake<RENSAREN.Client.Interfaces.Visualization.ITimeManager>.New().Obj,
                Fake<RENSAREN.Client.Interfaces.Tutorial.ITutorialSystem>.New().Obj,
                Fake<RENSAREN.Client.Interfaces.Tutorial.IReactiveTutorialSystem>.New().Obj,
                bookKeeper.Obj);

            manager.Start();
            // The end event is created without data.
            manager.VisualizeMissionEnd(new RENSAREN.ServerClientCommons.Interfaces.Gameworld.VisualizationEvents.EndMissionVisualizationEvent(null));
            manager.ContinueAgentsTurn(null); // queued after the end, so never reached
            // Five updates with no delta time give the queue frames to play the end storyboard.
            for (int frame = 0; frame < 5; frame++)
                queue.Update(null);

            // The book keeper receives exactly one call, VisualizeMissionEnd.
            Assert.Equal(new[] { "VisualizeMissionEnd" }, bookKeeper.Calls);
        }
    }
}
