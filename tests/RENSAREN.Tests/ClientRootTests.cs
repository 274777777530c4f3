/*
 * Runs three client root systems against real collaborators where possible, and against Fake<T>
 * proxies from ClientCommandsTests elsewhere. An achievement listens on an EventSystem for entity
 * deaths. The LeaveMission console command is found by CommandFinder and run by a CommandProcessor
 * through a campaign context factory. A day-night light controller is driven through scene-level
 * controls. Tests in the Engine collection run one at a time, and the light test resets PlayerLoop
 * before and after itself.
 */
using System;
using System.Linq;
using Dalvevio.Events;
using Dalvevio.Platform;
using Dalvevio.RENSAREN.ServerClientCommons.Events;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Metagameplay;
using RENSAREN.Client;
using RENSAREN.Client.Achievements;
using RENSAREN.Client.Commands;
using RENSAREN.Client.Commands.Contexts;
using RENSAREN.Client.Mission;
using RENSAREN.Content.DayNightCycle;
using RENSAREN.Core.Compatibility.CommandProcessing;
using RENSAREN.UnityCommons.DayNightCycle;
using UnityEngine;
using Xunit;
using static RENSAREN.Tests.ClientCommandsTests;

namespace RENSAREN.Tests
{
    /// <summary>
    /// Rules of the client's root systems: what counts for an achievement, what the LeaveMission
    /// console command does in a campaign (outside one CampaignLauncherTests' console refuses the
    /// campaign commands), and the world light at a given hour.
    /// </summary>
    [Collection("Engine")]
    public class ClientRootTests
    {
        /// <summary>Sends events into the event system the way the game's publishers do.</summary>
        private sealed class Publisher : AnEventPublisher
        {
            /// <summary>
            /// Exposes Publish for a single event type, so the test can raise a death directly
            /// without game code.
            /// </summary>
            public void Send(EntityDiedEvent e) { Publish(e); }
        }

        [Theory]
        [InlineData(GameLogicIDs.TemplateIdentifiers.DefaultGuard, false, 1)]
        [InlineData(GameLogicIDs.TemplateIdentifiers.DefaultRed, false, 0)]
        [InlineData(GameLogicIDs.TemplateIdentifiers.RangerGuard, true, 0)]
        public void GuardKillerCountsOnlyGuardsKilledByAPlayer(int template, bool killerIsAI, int expected)
        {
            // Only the number of IncrementAchievement calls is checked, so the storage needs no
            // answers.
            var storage = Fake<IAchievementStorage>.Create();
            var events = new EventSystem();
            var publisher = new Publisher();
            // Registering both with the same EventSystem is what routes the publisher's events to
            // the achievement.
            events.Register(publisher);
            // The last three constructor arguments are null, and the death path tested here runs
            // without them.
            events.Register(new GuardKillerAchievement(storage.Object, null, null, null));

            var killer = new Entity(1);
            // This decides the row: AI control, or a human player with id 1. The rows give 1 for a
            // guard killed by a human, 0 for a non-guard template, and 0 for a guard killed by AI.
            killer.AddComponent(killerIsAI ? ControlComponent.CreateForAI() : ControlComponent.CreateForHumanPlayer(1));
            var victim = new Entity(2);
            victim.AddComponent(ControlComponent.CreateForAI());
            victim.AddComponent(new TemplateReferenceComponent { Reference = template });
            // The victim's last attacker is the killer, so the kill is credited through this link.
            victim.AddComponent(new LastAttackedByComponent { LastAttacker = killer });
            publisher.Send(new EntityDiedEvent { Entity = victim });

            Assert.Equal(expected, storage.Calls.Count(c => c == "IncrementAchievement"));
        }

        [Theory]
        [InlineData(true, "LeaveMission")]
        [InlineData(false, "There is no mission to leave")]
        public void LeaveMissionAbortsTheRunningMission(bool missionRunning, string outcome)
        {
            var mission = Fake<IMissionInstance>.Create();
            MissionOutcome? left = null;
            mission.Answers["LeaveMission"] = a => { left = (MissionOutcome)a[0]; return null; };
            var missionController = Fake<IMissionController>.Create();
            // A null mission means no mission is running.
            missionController.Answers["get_Mission"] = a => missionRunning ? mission.Object : null;
            string feedback = null;
            var presentation = Fake<IPresentationLayer>.Create();
            presentation.Answers["PresentStringFeedback"] = a => { feedback = (string)a[0]; return null; };

            // Commands are found by scanning the assembly that defines LeaveMissionCommand.
            var finder = new CommandFinder(new[] { typeof(LeaveMissionCommand).Assembly });
            var processor = new CommandProcessor(finder);
            // Only the presentation layer and the mission controller are supplied, and
            // LeaveMission runs with the other dependencies null.
            processor.CommandContextFactory = new CampaignCommandContextFactory(presentation.Object, finder, null, missionController.Object, null, null, null, null, null);

            // Runs the command by its name, as typed at the console.
            processor.Execute("LeaveMission");

            // The outcome string selects the case. It is either the command name, for an abort
            // with no feedback, or the exact feedback text expected when no mission runs.
            if (outcome == "LeaveMission")
            {
                Assert.Equal(MissionOutcome.Abort, left);
                Assert.Null(feedback);
            }
            else
            {
                Assert.Null(left);
                Assert.Equal(outcome, feedback);
            }
        }

        /// <summary>
        /// The snapshots are 6 h (intensity 0.2, black) and 18 h (intensity 1, white). At 12 h,
        /// halfway gives 0.6 and red 0.5. At 21 h, 3 of the 12 hours from 18 back round to 6 gives
        /// t 0.25, so 1 − 0.8×0.25 = 0.8 and red 0.75. At 3 h, t is 0.75, giving 0.4 and 0.25.
        /// </summary>
        [Theory]
        [InlineData(12f, 0.6f, 0.5f)]
        [InlineData(18f, 1f, 1f)]
        [InlineData(21f, 0.8f, 0.75f)]
        [InlineData(3f, 0.4f, 0.25f)]
        public void TheSunLightAtAnHourBlendsTheSnapshotsAroundIt(float hour, float intensity, float red)
        {
            // The reset runs before and in the finally, so state from other tests neither reaches
            // nor outlives this one.
            PlayerLoop.Reset();
            try
            {
                var sun = new GameObject("sun");
                sun.AddComponent<Light>();
                var controller = sun.AddComponent<DayNightDirectionalLightController>();
                controller.DaytimeSnapshots.Add(new DayNightDirectionalLightController.Snapshot { Daytime = 18, Direction = Quaternion.identity, Intensity = 1f, Color = new Color(1f, 1f, 1f) });
                // The snapshots are added out of Daytime order, and the expected values still
                // follow time order.
                controller.DaytimeSnapshots.Add(new DayNightDirectionalLightController.Snapshot { Daytime = 6, Direction = Quaternion.identity, Intensity = 0.2f, Color = new Color(0f, 0f, 0f) });
                var controls = new GameObject("controls").AddComponent<VisualDayNightCycleControls>();

                controls.GatherSceneDayNightCycleController();
                controls.SetTimeOfDay(hour, true);

                // Exactly one controller was gathered from the scene, the sun's, so the light
                // values below come from it.
                Assert.Equal(1, controls.ControllerCount);
                var light = sun.GetComponent<Light>();
                Assert.Equal(intensity, light.intensity, 3);
                Assert.Equal(red, light.color.r, 3);
            }
            finally
            {
                PlayerLoop.Reset();
            }
        }
    }
}
