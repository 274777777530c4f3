/*
 * Tests that drive the mission parts of the client and gameworld through their public calls: the
 * staged mission builder, the turn-timeout handler, the selection states, event trigger
 * components, the trigger chain, conversation pausing and tutorial windows. Each interface a
 * tested class is handed is played by a generic DispatchProxy fake. The fake records every call by
 * name and answers through a replaceable Handle delegate, so the assertions read those call lists.
 * Tests that touch MissionInstance.Messaging or the player loop reset that state before the test
 * and again in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay;
using PixelCrushers.DialogueSystem;
using RENSAREN.Client.Mission;
using RENSAREN.Client.Mission.ResourceLoading;
using RENSAREN.Client.Mission.Timer;
using IVisualEntity = RENSAREN.Client.Interfaces.Visualization.Agents.IVisualEntity;
using RENSAREN.Client.Visualization;
using RENSAREN.Client.Visualization.Picker;
using RENSAREN.ServerClientCommons.Gameworld.Turnbased;
using RENSAREN.Core.Compability.Time;
using Xunit;
using static RENSAREN.Tests.CampaignMissionBuildTests; // BuildMission

namespace RENSAREN.Tests
{
    /// <summary>
    /// xUnit runs the classes of one named collection one after another, so this class never
    /// overlaps OnlineMatchTests, which also reuses these fakes.
    /// </summary>
    [Collection("Engine")] // MissionInstance.Messaging is shared
    public class MissionFlowTests
    {
        // Records the calls on an interface the class under test is handed; Handle answers those that must act.
        public class Fake<T> : DispatchProxy
        {
            /// <summary>
            /// Each entry is the method name, with the argument appended when a single bool is the
            /// only argument. For example, EndTurn(true) is noted as "EndTurn(True)". Property
            /// reads appear as "get_X" and event subscriptions as "add_X".
            /// </summary>
            public readonly List<string> Calls = new List<string>();
            /// <summary>
            /// By default every call is answered with null. Tests swap in a delegate that answers
            /// only the names they care about.
            /// </summary>
            public Func<string, object[], object> Handle = (name, args) => null;

            /// <summary>
            /// DispatchProxy.Create returns the interface type, so the result is cast through
            /// object to reach the proxy. Obj casts the other way and gives the same instance as
            /// the interface.
            /// </summary>
            public static Fake<T> New() { return (Fake<T>)(object)DispatchProxy.Create<T, Fake<T>>(); }
            public T Obj => (T)(object)this;

            protected override object Invoke(MethodInfo method, object[] args)
            {
                // Only a lone bool argument is appended, so calls with other arguments stay
                // distinguishable by name alone.
                Calls.Add(method.Name + (args.Length == 1 && args[0] is bool b ? "(" + b + ")" : ""));
                var result = Handle(method.Name, args);
                // A null answer for a value-typed return becomes that type's default. A bool
                // getter therefore reads false instead of receiving null.
                if (result == null && method.ReturnType.IsValueType && method.ReturnType != typeof(void))
                    return Activator.CreateInstance(method.ReturnType);
                return result;
            }
        }

        /// <summary>
        /// Execute only logs the step's name and never calls the follow-on callback. Finish keeps
        /// that callback, so the test decides when each step counts as done.
        /// </summary>
        private sealed class LoggedStep : IMissionBuildStep
        {
            public string Name; public List<string> Log; public Action Finish;
            public void SetFollowingState(Action onFinishedCallback) { Finish = onFinishedCallback; }
            public void Execute() { Log.Add(Name); }
        }

        [Fact]
        public void CampaignMissionBuilderRunsEachStepOnlyAfterTheOneAddedBeforeItHasFinished()
        {
            var log = new List<string>();
            var steps = new[] { "load", "create", "start" }.Select(n => new LoggedStep { Name = n, Log = log }).ToArray();
            var (load, create, start) = (steps[0], steps[1], steps[2]);
            var builder = new RENSAREN.Client.Mission.MissionBuilder();
            // Steps are added in the order load, create, start, which is the order the log must
            // show.
            foreach (var step in steps) builder.Add(step);
            builder.Start();
            Assert.Equal(new[] { "load" }, log);
            // Calling the callback handed to load is what makes the builder execute create.
            load.Finish();
            Assert.Equal(new[] { "load", "create" }, log);
            create.Finish();
            start.Finish(); // the last step ends the build without a follower
            Assert.Equal(new[] { "load", "create", "start" }, log);
            // Start on a builder with no steps throws.
            Assert.Throws<InvalidOperationException>(() => new RENSAREN.Client.Mission.MissionBuilder().Start());
        }

        /// <summary>
        /// Leaving the campaign (its layer's Dispose) leaves its won battle as an abort, through
        /// the command link to the gameworld, which lets the player go: the battle disposes itself,
        /// its dialogue functions with it.
        /// </summary>
        [Fact]
        public void LeavingTheCampaignLeavesItsBattleAsAnAbortAndTheBattleDisposesItself()
        {
            // The player loop is reset on entry and in the finally block, so state from another
            // test can neither affect this one nor outlive it.
            UnityEngine.PlayerLoop.Reset();
            try
            {
                // The mission is taken from the campaign before the layer is disposed, so its
                // outcome can still be read afterwards.
                var campaign = BuildMission(SmallBattleLevel());
                var mission = campaign.Mission;
                // Won, as the battle's end item tells the layer.
                campaign.Layer.OnMissionEnd(true);
                // The dialogue function runs here while the battle lives; after disposal the same
                // call must throw.
                Lua.Run("JanShowAlert('Alert')");

                campaign.Layer.Dispose();
                // Although the layer was told of a win, leaving the campaign must record the
                // outcome as Abort.
                Assert.Equal(MissionOutcome.Abort, mission.MissionOutcome);
                Assert.Throws<InvalidOperationException>(() => Lua.Run("JanShowAlert('Alert')"));
            }
            finally { UnityEngine.PlayerLoop.Reset(); }
        }

        /// <summary>
        /// Only an agent of the local player has its turn ended, once, when the timer runs out. The
        /// other player's agent gets none.
        /// </summary>
        [Theory]
        [InlineData(true, 1)]
        [InlineData(false, 0)]
        public void RunningOutOfTurnTimeEndsTheTurnOnlyForTheLocalPlayersAgent(bool localAgent, int endedTurns)
        {
            // Built as InitVisualizationsBuildStep.CreateScene does: the timer starts paused until
            // the scene starts it for the active agent.
            var selectionFake = Fake<RENSAREN.Client.Interfaces.Visualization.ISelection>.New();
            // With a one-second timer and 0.6 steps, the first running update leaves 0.4. The
            // second update goes past zero, so that is where the timeout happens.
            var timer = new TurnTimer(1f);
            // While paused, the two updates below consume no time and end no turn.
            timer.Pause("visualization");
            var handler = new TurnTimeoutHandler(timer, selectionFake.Obj);
            // The scene gets the same selection fake as the handler, so both sides' calls land in
            // one list.
            var scene = new Scene(selectionFake.Obj, null, null, null, handler, 7, null, null, null);
            var step = new DeltaTime(0.6f, 0.6f);
            timer.Update(step);
            timer.Update(step);
            Assert.DoesNotContain("EndTurn(True)", selectionFake.Calls);

            // For a non-local agent the timer still starts, but the handler must not end the turn
            // when it runs out.
            scene.StartTimer(localAgent);
            timer.Update(step);
            Assert.DoesNotContain("EndTurn(True)", selectionFake.Calls);
            timer.Update(step);
            timer.Update(step); // at zero the timer raises no further tick
            Assert.Equal(endedTurns, selectionFake.Calls.FindAll(c => c == "EndTurn(True)").Count);

            // Once the handler is disposed a timeout ends no turn.
            handler.Dispose();
            // The timer runs out again after the restart; the unchanged count shows the disposed
            // handler no longer reacts.
            scene.StartTimer(localAgent);
            timer.Update(step);
            timer.Update(step);
            Assert.Equal(endedTurns, selectionFake.Calls.FindAll(c => c == "EndTurn(True)").Count);
            // A timeout only ever ends the turn with true.
            Assert.DoesNotContain("EndTurn(False)", selectionFake.Calls);
        }

        [Fact]
        public void SelectionSwitchesBetweenDisabledAndActiveStateAsTheTurnPassesBetweenPlayers()
        {
            // Built as InitVisualizationsBuildStep.CreateScene does; the states talk to the mission
            // and announce themselves through the mission's shared messaging.
            MissionInstance.ResetMessaging();
            // The handlers are registered after the reset, so the list holds only this test's
            // messages. The finally block removes them for later tests.
            var messages = new List<string>();
            MissionInstance.Messaging.Register<OpponentActionInProgressMessage>(m => messages.Add("opponent acting"));
            MissionInstance.Messaging.Register<ActiveAgentMessage>(m => messages.Add("active agent"));
            try
            {
                var missionFake = Fake<RENSAREN.Client.Interfaces.Mission.IMissionInstance>.New();
                // The result is cast to the concrete Selection so the test can read
                // CurrentSelectionState.
                var selection = (Selection)Selection.CreateSelection(missionFake.Obj, null, null);
                var verificator = new ScriptedActionVerificator(NoPredefinedCommands.Instance);
                var ownFake = Fake<IVisualEntity>.New();
                var enemyFake = Fake<IVisualEntity>.New();
                // Both entity fakes share one delegate. They answer only the
                // ScriptedActionVerificator property, with a verificator that has no predefined
                // commands.
                ownFake.Handle = enemyFake.Handle = (name, args) => name == "get_ScriptedActionVerificator" ? verificator : null;
                var (own, enemy) = (ownFake.Obj, enemyFake.Obj);
                // Disabled until an agent of the local player becomes active: no end of turn passes.
                selection.EndTurn(false);
                Assert.DoesNotContain("EndTurn(False)", missionFake.Calls);

                // The second argument is true for an agent of the local player.
                selection.SetActiveAgent(own, true);
                Assert.IsType<ActiveSelection>(selection.CurrentSelectionState);
                Assert.Equal(new[] { "active agent" }, messages);
                Assert.Contains("SetActive(True)", ownFake.Calls);
                selection.EndTurn(false);
                // Exactly one EndTurn(False) reaches the mission; the earlier call made while
                // disabled adds none.
                Assert.Single(missionFake.Calls, c => c == "EndTurn(False)");

                // Another player's agent disables the selection again.
                selection.SetActiveAgent(enemy, false);
                Assert.IsType<DisabledSelection>(selection.CurrentSelectionState);
                Assert.Equal(new[] { "active agent", "opponent acting" }, messages);
                // Even a timeout-style EndTurn(true) is blocked while the selection is disabled.
                selection.EndTurn(true);
                Assert.DoesNotContain("EndTurn(True)", missionFake.Calls);

                // Enable and Disable switch the state directly. Each switch announces itself
                // again, so the message list grows to four.
                selection.Enable();
                Assert.IsType<ActiveSelection>(selection.CurrentSelectionState);
                selection.Disable();
                Assert.IsType<DisabledSelection>(selection.CurrentSelectionState);
                Assert.Equal(new[] { "active agent", "opponent acting", "active agent", "opponent acting" }, messages);
            }
            finally { MissionInstance.ResetMessaging(); }
        }

        /// <summary>
        /// An empty event type, so only its type matters when routing.
        /// </summary>
        private sealed class Alarm : Dalvevio.Events.IEvent { }
        /// <summary>
        /// Closes the generic trigger component over Alarm, so it listens for Alarm events only.
        /// </summary>
        private sealed class AlarmTrigger : Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.EventTriggerComponent<Alarm> { }

        /// <summary>
        /// An event trigger component of a derived type (as a battle of the world map) that the
        /// mission deactivates (as after its one run) no longer hears the event it listens to.
        /// </summary>
        [Fact]
        public void ADeactivatedEventTriggerComponentNoLongerHearsItsEvent()
        {
            var entitySystem = new Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities.EntitySystem();
            // The trigger interface is registered as a custom event on the entity system before
            // any component is added.
            entitySystem.RegisterCustomEvent<Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components.IEventTriggerComponent>();
            var events = new Dalvevio.Events.EventSystem();
            events.Register(entitySystem);
            // The trigger system is built over a gameworld whose context holds the same entity
            // system that owns the component.
            events.Register(new Dalvevio.RENSAREN.ServerClientCommons.Trigger.TriggerSystem(new Dalvevio.RENSAREN.ServerClientCommons.Gameworld.GameworldInstance
                { MetaSystemsContext = new Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems.MetaSystemsContext { EntitySystem = entitySystem } }));
            // With an interval of 10, a single event moves the count to 1, well below the
            // interval.
            var component = new AlarmTrigger { TickInterval = 10 };
            var entity = entitySystem.CreateEntity();
            entitySystem.AddComponent(entity, component);
            var publisher = new Dalvevio.RENSAREN.ServerClientCommons.Events.EventPublisher(events);
            publisher.PublishEvent(new Alarm());
            Assert.Equal(1, component.CurrentTickCount);

            // After deactivation a second Alarm must leave the count at 1.
            entitySystem.DeactivateComponent(entity, component);
            publisher.PublishEvent(new Alarm());
            Assert.Equal(1, component.CurrentTickCount);
        }

        /// <summary>
        /// A chain of five triggers, each one met once the one before has run, runs to its end in
        /// one turn phase: the limit of five rounds is reached but no sixth round is due.
        /// </summary>
        [Fact]
        public void AChainOfFiveTriggersRunsWithinTheLimitOfFiveRounds()
        {
            var triggers = new Dalvevio.RENSAREN.ServerClientCommons.Trigger.TriggerSystem(new Dalvevio.RENSAREN.ServerClientCommons.Gameworld.GameworldInstance
                { MetaSystemsContext = new Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems.MetaSystemsContext { EntitySystem = new Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities.EntitySystem() } });
            var phase = Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger.TurnPhase.SimulationStart;
            int consumed = 0;
            for (int i = 0; i < 5; i++)
            {
                // The loop variable is copied into step, because lambdas capturing i itself would
                // all see 5. Each trigger also gets its own scheduled flag.
                int step = i; bool scheduled = false;
                var fake = Fake<Dalvevio.RENSAREN.ServerClientCommons.Trigger.ITrigger>.New();
                // Trigger n meets its conditions only when consumed equals n. Consuming trigger 0
                // raises consumed to 1, which makes trigger 1 eligible in the next round, and so
                // on up to trigger 4.
                fake.Handle = (name, args) => name switch { "get_TurnPhases" => new[] { phase }, "get_Active" => true, "get_Scheduled" => scheduled,
                    "CheckActivationConditions" => consumed == step, "SetScheduled" => scheduled = true, "Consume" => ++consumed, _ => null };
                triggers.AddTrigger(fake.Obj);
            }

            // The five triggers must run in order within one evaluation of the phase.
            triggers.Evaluate(phase, null);
            Assert.Equal(5, consumed);
        }

        // A conversation that pauses the game and is closed before its last line (the mission left
        // under it) lets the game run again.
        [Fact]
        public void AConversationClosedBeforeItsLastLineLetsTheGameRunAgain()
        {
            // The panel's Button getter returns a fresh fake button, so the scene has a button to
            // wire up.
            var button = Fake<RENSAREN.Client.Interfaces.UserInterface.ConversationButtonPanel.IConversationButtonPanel>.New();
            button.Handle = (name, args) => name == "get_Button" ? Fake<Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.ILogicButton>.New().Obj : null;
            var scene = new RENSAREN.Client.UserInterface.Conversation01Scene.Conversation01SceneLogic(new RENSAREN.Client.UserInterface.UserInterfaceRootHolder().LogicRoot, button.Obj,
                Fake<RENSAREN.Client.Interfaces.UserInterface.ChatBubbleRightPanel.IChatBubbleRightPanel>.New().Obj, Fake<RENSAREN.Client.Interfaces.UserInterface.CharacterLeftPanel.ICharacterLeftPanel>.New().Obj,
                Fake<RENSAREN.Client.Interfaces.UserInterface.ChatBubbleLeftPanel.IChatBubbleLeftPanel>.New().Obj, Fake<RENSAREN.Client.Interfaces.UserInterface.CharacterRightPanel.ICharacterRightPanel>.New().Obj);
            // The same line is listed twice, so the conversation is still unfinished when it is
            // disposed after the first.
            var line = new RENSAREN.ServerClientCommons.Interfaces.DynamicWindowData.ConversationData.ConversationItem { SpokenText = "Hold the gate." };
            // Starting from a known time scale of 1 lets the pause to 0 and the restore be checked
            // exactly.
            UnityEngine.Time.timeScale = 1f;

            scene.SetData(null, new RENSAREN.ServerClientCommons.Interfaces.DynamicWindowData.ConversationData { PauseGame = true, ConversationList = new[] { line, line } }, null);
            Assert.Equal(0f, UnityEngine.Time.timeScale);
            scene.Dispose();

            Assert.Equal(1f, UnityEngine.Time.timeScale);
        }

        // A tutorial window still open when the mission's UI manager is disposed at mission end
        // is disposed with it.
        [Fact]
        public void ATutorialWindowStillOpenAtMissionEndIsDisposedWithTheManager()
        {
            var window = Fake<Dalvevio.Unity.Interfaces.LogicConnection.CreatedUI.IUserInterfaceScene>.New();
            var factory = Fake<RENSAREN.Client.Interfaces.UserInterface.IUserInterfaceElementFactory>.New();
            // The factory answers only the combat tutorial window, with the fake whose calls are
            // checked at the end.
            factory.Handle = (name, args) => name == "CreateCombatTutorialWindow" ? window.Obj : null;
            Action<RENSAREN.ServerClientCommons.Interfaces.VisualGameworld.TutorialPresentationData, Action> present = null;
            var tutorials = Fake<RENSAREN.Client.Interfaces.Tutorial.ITutorialSystem>.New();
            // Subscribing to PresentTutorial arrives as add_PresentTutorial with the handler as
            // its argument, and the handler is kept so the test can raise the event.
            tutorials.Handle = (name, args) => name == "add_PresentTutorial" ? present = (Action<RENSAREN.ServerClientCommons.Interfaces.VisualGameworld.TutorialPresentationData, Action>)args[0] : null;
            var manager = new RENSAREN.Client.UserInterface.MissionUserInterfaceManager(factory.Obj, null, tutorials.Obj, null, null, null);

            // The tutorial is presented with an empty continuation, so the window stays open until
            // the manager is disposed.
            present(new RENSAREN.ServerClientCommons.Interfaces.VisualGameworld.TutorialPresentationData { Title = "Cover" }, () => { });
            manager.Dispose();

            // The window must be shown and then disposed, with no other call between or after.
            Assert.Equal(new[] { "Show", "Dispose" }, window.Calls);
        }
    }
}
