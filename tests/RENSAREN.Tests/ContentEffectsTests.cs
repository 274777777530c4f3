/*
 * Drives timeline visual effects inside the engine's frame loop and checks what they do over time.
 * Each test resets PlayerLoop before and after its body and builds GameObjects for entities and
 * their named anchors. It then calls an effect's Execute with a RecordingTimeline and parameters
 * from the builders, advances with PlayerLoop.RunFrames, and checks positions, component state and
 * the ordered list of effects that reported finishing. The timing comments take 60 frames for one
 * second, so frame counts are chosen to land either in the middle of a motion or past its end.
 * Several tests run an effect twice, or reset it in between, to check that it reports again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Unity.AudioController;
using Dalvevio.Unity.Timelines.Interfaces;
using Dalvevio.Unity.Timelines.Interfaces.Debugging;
using RENSAREN.Content.Effects;
using RENSAREN.Content.TechArt;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.ServerClientCommons.Interfaces.VisualGameworld.Timelines;
using RENSAREN.UnityCommons.Effects;
using RENSAREN.UnityCommons.Interfaces.Animation;
using RENSAREN.UnityCommons.Interfaces.Visualization;
using RENSAREN.UnityCommons.Interfaces.Visualization.Utilities;
using UnityEngine;
using Xunit;

namespace RENSAREN.Tests
{
    /// <summary>
    /// Tests in the xUnit collection "Engine" do not run in parallel with each other, which the
    /// shared PlayerLoop and scene objects need.
    /// </summary>
    [Collection("Engine")]
    public class ContentEffectsTests
    {
        /// <summary>
        /// Minimal ITimelineEntity over a GameObject: only the settable id, team, core flag and
        /// position carry data. The mecanim manager is null, both ids return 0, and the damage,
        /// aether and floating-text calls do nothing.
        /// </summary>
        private class Entity : ITimelineEntity
        {
            public GameObject GameObject { get; set; }
            public IMecanimManager MecanimManager { get { return null; } }
            public int ID { get; set; }
            public bool IsCore { get; set; }
            public RENSAREN.Core.Compatibility.Math.Vector2D WorldPosition { get; set; }
            public int TeamID { get; set; }
            public ulong FactionID { get { return 0; } }
            public ulong GameLogicId { get { return 0; } }
            public void ApplyDamage(int damage) { }
            public void ApplyAetherGain(int aetherGainToApply) { }
            public void ShowFloatingText(FloatingTextData data) { }
        }

        /// <summary>
        /// Records each EffectFinished call in order and ignores everything else; Get returns null
        /// for any type. The asserts compare this list with exact arrays, so an effect that reports
        /// twice, or not at all, fails.
        /// </summary>
        private class RecordingTimeline : ITimeline
        {
            public readonly List<IVisualEffect> FinishedEffects = new List<IVisualEffect>();
            public IDebugEventStream DebugEvents { get { return null; } }
            public IEnumerable<string> AvailableEvents { get { return new string[0]; } }
            public void StartTimeline() { }
            public void FireEvent(string tag) { }
            public void EffectFinished(IVisualEffect triggeringEffect) { FinishedEffects.Add(triggeringEffect); }
            public void Finished() { }
            public void ResetAndDeactivate() { }
            public T Get<T>() where T : class { return null; }
        }

        /// <summary>
        /// Creates a named GameObject at the given world position and wraps it with the given id
        /// and team; core is false unless asked for.
        /// </summary>
        private static Entity At(int id, int team, UnityEngine.Vector3 position, bool core = false)
        {
            var go = new GameObject("entity" + id);
            go.transform.position = position;
            return new Entity { GameObject = go, ID = id, TeamID = team, IsCore = core };
        }

        [Fact]
        public void ForcedMovementRunsItsKeysOverTheDurationAndFinishesOnceAtTheEndPosition()
        {
            // The loop is reset before and after the body so leftover frames from another test do
            // not shift this test's timing.
            PlayerLoop.Reset();
            try
            {
                var source = At(1, 1, UnityEngine.Vector3.zero);
                var pushed = At(2, 2, UnityEngine.Vector3.zero);
                var configuration = new ForcedMovementConfiguration(2);
                // Key 1 holds a move toward (4, 0) tagged "push", matching the effect's
                // VisualizationHint; the "pull" test below shows a tag that does not match.
                configuration.Movements.Add(1, new TimelineEntityMovement(new RENSAREN.Core.Compatibility.Math.Vector2D(4, 0), "push"));
                // The configuration reaches the effect as an environment parameter, and the pushed
                // entity as its target.
                var parameters = new VisualActivityParameterBuilder(null).WithSource(source).WithTarget(pushed)
                    .WithEnvironmentParameter(configuration).Build();

                var effect = new GameObject("effect").AddComponent<ForcedMovementEffect>();
                effect.Duration = 1f;
                effect.VisualizationHint = "push";
                var timeline = new RecordingTimeline();
                effect.Execute(timeline, parameters);

                // Keys 1..2 over one second: playback starts at key 1 (0.5 s), so a quarter
                // second later the entity is halfway.
                PlayerLoop.RunFrames(15);
                // Precision 1 rounds to one decimal, so x must be about 2 after 15 frames, a
                // quarter second in.
                Assert.Equal(2f, pushed.GameObject.transform.position.x, 1);
                Assert.Empty(timeline.FinishedEffects);

                // 35 frames in all, about 0.58 s, is past the end of playback, so the move is
                // complete and reported exactly once.
                PlayerLoop.RunFrames(20);
                Assert.Equal(4f, pushed.GameObject.transform.position.x, 3);
                Assert.Equal(new IVisualEffect[] { effect }, timeline.FinishedEffects);
            }
            finally { PlayerLoop.Reset(); }
        }

        [Fact]
        public void ButcherHookFliesToTheTargetAnchorSticksAndIsRecalledToItsRestingPlace()
        {
            PlayerLoop.Reset();
            try
            {
                var source = At(1, 1, UnityEngine.Vector3.zero);
                // The hook anchor sits one unit above the source, which is where the recall must
                // bring it back.
                var hook = new GameObject("anchor_hook");
                hook.transform.parent = source.GameObject.transform;
                hook.transform.localPosition = new UnityEngine.Vector3(0, 1, 0);
                var harpoon = hook.AddComponent<ButcherHarpoon>();
                // The harpoon starts disabled; the test later checks that it is disabled again
                // after the recall.
                harpoon.enabled = false;
                source.GameObject.AddComponent<CharacterAnchorPoints>();

                var target = At(2, 2, new UnityEngine.Vector3(6, 0, 0));
                var body = new GameObject("anchor_body");
                body.transform.parent = target.GameObject.transform;
                // The body anchor ends up at (6, 1, 0) in world space, the point the shot must
                // reach.
                body.transform.localPosition = new UnityEngine.Vector3(0, 1, 0);
                target.GameObject.AddComponent<CharacterAnchorPoints>();

                var parameters = new VisualActivityParameterBuilder(null).WithSource(source).WithMainTarget(target).Build();
                var timeline = new RecordingTimeline();
                var shot = new GameObject("shot").AddComponent<ButcherHookProjectileEffect>();
                shot.targetAnchor = "anchor_body";
                shot.duration = 0.5f;
                shot.Execute(timeline, parameters);

                PlayerLoop.RunFrames(15);
                // 15 frames is 0.25 s, half of the 0.5 s flight, so the hook is halfway from x 0
                // to x 6.
                Assert.Equal(3f, hook.transform.position.x, 1);
                Assert.Empty(timeline.FinishedEffects);

                PlayerLoop.RunFrames(20);
                // After 35 frames the flight is over: the harpoon is stuck exactly at the body
                // anchor, and the shot has reported once.
                Assert.Equal(ButcherHarpoon.ButcherHarpoonPhase.stuck, harpoon.phase);
                Assert.Equal(new UnityEngine.Vector3(6, 1, 0), hook.transform.position);
                Assert.Equal(new IVisualEffect[] { shot }, timeline.FinishedEffects);

                // The target moves on; the stuck hook goes with it until it is recalled.
                target.GameObject.transform.position = new UnityEngine.Vector3(5, 0, 0);
                var recall = new GameObject("recall").AddComponent<ButcherHookProjectileEffect>();
                // Setting shootOrRecall to false makes this effect the recall; it reuses the
                // shot's parameters.
                recall.shootOrRecall = false;
                recall.targetAnchor = "anchor_body";
                recall.duration = 0.5f;
                recall.Execute(timeline, parameters);
                // 40 frames, about 0.67 s, outlasts the 0.5 s recall.
                PlayerLoop.RunFrames(40);

                // The hook is back at its local resting place under the source, with the harpoon
                // disabled and both effects reported in order.
                Assert.Equal(new UnityEngine.Vector3(0, 1, 0), hook.transform.localPosition);
                Assert.False(harpoon.enabled);
                Assert.Equal(new IVisualEffect[] { shot, recall }, timeline.FinishedEffects);
            }
            finally { PlayerLoop.Reset(); }
        }

        [Fact]
        public void AnEffectFinishingOnTheNextFrameTellsTheTimelineOnce()
        {
            PlayerLoop.Reset();
            try
            {
                var effect = new GameObject("log").AddComponent<DebugLogEffect>();
                effect.LogMessage = "hit";
                effect.Severity = DebugLogSeverity.Info;
                var timeline = new RecordingTimeline();
                effect.Execute(timeline, new VisualEffectParametersBuilder().Build());

                // Three frames leave room past the next frame; the single entry shows the effect
                // did not report again.
                PlayerLoop.RunFrames(3);
                Assert.Equal(new IVisualEffect[] { effect }, timeline.FinishedEffects);
            }
            finally { PlayerLoop.Reset(); }
        }

        [Fact]
        public void AnchorEffectRunAgainAfterResetUsesTheNewSourcesAnchor()
        {
            PlayerLoop.Reset();
            try
            {
                // Builds an entity at x with an "anchor_hand" child one unit above it, so the hand
                // sits at (x, 1, 0).
                Entity WithHand(int id, float x)
                {
                    var entity = At(id, 1, new UnityEngine.Vector3(x, 0, 0));
                    var hand = new GameObject("anchor_hand");
                    hand.transform.parent = entity.GameObject.transform;
                    hand.transform.localPosition = new UnityEngine.Vector3(0, 1, 0);
                    entity.GameObject.AddComponent<CharacterAnchorPoints>();
                    return entity;
                }
                var effect = new GameObject("attach").AddComponent<AttachToAnchorEffect>();
                effect.TargetTransform = new GameObject("torch").transform;
                effect.anchorName = "anchor_hand";
                var timeline = new RecordingTimeline();
                effect.Execute(timeline, new VisualActivityParameterBuilder(null).WithSource(WithHand(1, 0)).Build());
                // The torch is moved during Execute itself, before any frame is run.
                Assert.Equal(new UnityEngine.Vector3(0, 1, 0), effect.TargetTransform.position);

                // After ResetAndDeactivate the same component runs again, and the torch must
                // follow the second source's hand at (5, 1, 0) rather than the first's.
                effect.ResetAndDeactivate();
                effect.Execute(timeline, new VisualActivityParameterBuilder(null).WithSource(WithHand(2, 5)).Build());
                Assert.Equal(new UnityEngine.Vector3(5, 1, 0), effect.TargetTransform.position);
            }
            finally { PlayerLoop.Reset(); }
        }

        [Fact]
        public void MaterialChangeOnAnObjectWithoutRendererTellsTheTimelineItIsDone()
        {
            PlayerLoop.Reset();
            try
            {
                // The source has no Renderer at all; the effect still has to report finishing
                // within three frames.
                var effect = new GameObject("tint").AddComponent<ChangeMaterialEffect>();
                var timeline = new RecordingTimeline();
                effect.Execute(timeline, new VisualActivityParameterBuilder(null).WithSource(At(1, 1, UnityEngine.Vector3.zero)).Build());

                PlayerLoop.RunFrames(3);
                Assert.Equal(new IVisualEffect[] { effect }, timeline.FinishedEffects);
            }
            finally { PlayerLoop.Reset(); }
        }

        [Fact]
        public void ThrownItemFliesAtItsSpeedAndTheInspectorItemOutlivesTheThrow()
        {
            PlayerLoop.Reset();
            try
            {
                var hand = new GameObject("handR").transform;
                var body = new GameObject("body").transform;
                body.position = new UnityEngine.Vector3(4, 0, 0);
                // Handle receives the member name and its arguments. Any anchor name other than
                // "handR" yields the body at (4, 0, 0).
                var anchors = MissionFlowTests.Fake<RENSAREN.UnityCommons.Animation.IAnchorController>.New();
                anchors.Handle = (name, args) => (string)args[0] == "handR" ? hand : body;
                var thrower = MissionFlowTests.Fake<RENSAREN.UnityCommons.Animation.IUnityEntityController>.New();
                // The thrower answers only the Anchors getter; every other member returns null.
                thrower.Handle = (name, args) => name == "get_Anchors" ? anchors.Obj : null;
                var effect = new GameObject("throw").AddComponent<RENSAREN.UnityCommons.Effects.Timelines.ThrowStraightEffect>();
                effect.Projectile = new GameObject("knife").transform;
                effect.Speed = 2f;
                var timeline = new RecordingTimeline();
                // The same fake is both source and target, so the knife starts at the hand and
                // flies to the body.
                effect.Execute(timeline, new VisualEffectParametersBuilder().WithSource(thrower.Obj).WithTarget(thrower.Obj).Build());

                // 4 units at speed 2: halfway after one second, there after two.
                PlayerLoop.RunFrames(60);
                // After 60 frames, one second at speed 2, the knife has covered 2 of the 4 units.
                Assert.Equal(2f, effect.Projectile.position.x, 1);
                PlayerLoop.RunFrames(65);
                Assert.Equal(new IVisualEffect[] { effect }, timeline.FinishedEffects);
                // The timeline's own item is kept for its next run.
                Assert.True(effect.Projectile != null);
            }
            finally { PlayerLoop.Reset(); }
        }

        [Fact]
        public void MultipleHitOnTwoTargetsTellsTheTimelineOnceAfterTheLastHit()
        {
            PlayerLoop.Reset();
            try
            {
                var source = At(1, 1, UnityEngine.Vector3.zero);
                var first = At(2, 2, UnityEngine.Vector3.zero);
                var second = At(3, 2, UnityEngine.Vector3.zero);
                first.GameObject.AddComponent<Animator>();
                second.GameObject.AddComponent<Animator>();
                var parameters = new VisualActivityParameterBuilder(null).WithSource(source)
                    .WithTarget(first).WithTarget(second).Build();

                var effect = new GameObject("hits").AddComponent<MultipleHitEffect>();
                // AllTargetsWithoutSelf selects both targets, since the source is not listed among
                // them.
                effect.TargetAgent = new FilteredAgent { Target = TargetType.AllTargetsWithoutSelf };
                var timeline = new RecordingTimeline();
                effect.Execute(timeline, parameters);

                // Two hits 0.2 s apart on each target: both series end after 0.4 s.
                PlayerLoop.RunFrames(40);
                // 40 frames, about 0.67 s, is past both 0.4 s series; a single entry means the
                // effect waited for both series and reported once.
                Assert.Equal(new IVisualEffect[] { effect }, timeline.FinishedEffects);
            }
            finally { PlayerLoop.Reset(); }
        }

        [Fact]
        public void MoveToWorldPositionRunsAgainAtThePerMeterDurationOnItsSecondExecute()
        {
            PlayerLoop.Reset();
            try
            {
                var source = At(1, 1, UnityEngine.Vector3.zero);
                var parameters = new VisualActivityParameterBuilder(null).WithSource(source)
                    .WithTargetWorldPosition(new RENSAREN.Core.Compatibility.Math.Vector2D(4, 0)).Build();
                var effect = new GameObject("move").AddComponent<MoveToWorldPosition>();
                // With DurationPerMeter set, 0.125 is the time per meter, scaled by the 4 m to the
                // target.
                effect.Duration = 0.125f;
                effect.DurationPerMeter = true;
                // A linear curve keeps the position proportional to time, which the halfway check
                // below needs.
                effect.BlendCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
                var timeline = new RecordingTimeline();
                effect.Execute(timeline, parameters);
                // The first run of 40 frames outlasts its 0.5 s, so it has finished before the
                // source is put back at the origin.
                PlayerLoop.RunFrames(40);

                // 4 m at 0.125 s a meter: halfway after a quarter second, there after half a second.
                source.GameObject.transform.position = UnityEngine.Vector3.zero;
                effect.Execute(timeline, parameters);
                PlayerLoop.RunFrames(15);
                // 15 frames into the second run is 0.25 s, so x is 2 of 4.
                Assert.Equal(2f, source.GameObject.transform.position.x, 1);
                PlayerLoop.RunFrames(20);
                // Two entries, one per run, show that the second Execute started afresh and
                // reported again.
                Assert.Equal(new IVisualEffect[] { effect, effect }, timeline.FinishedEffects);
            }
            finally { PlayerLoop.Reset(); }
        }

        [Fact]
        public void FilteredAgentSplitsTheTargetsBySelfTeamAndCore()
        {
            PlayerLoop.Reset();
            try
            {
                var source = At(1, 1, UnityEngine.Vector3.zero);
                var ally = At(2, 1, UnityEngine.Vector3.zero);
                var enemy = At(3, 2, UnityEngine.Vector3.zero);
                var enemyCore = At(4, 2, UnityEngine.Vector3.zero, core: true);
                // The source is also listed as a target, so the filters have a self entry to drop.
                var parameters = new VisualActivityParameterBuilder(null).WithSource(source)
                    .WithTarget(source).WithTarget(ally).WithTarget(enemy).WithTarget(enemyCore).Build();

                // Runs the static filter for one type and returns the matching ids in target
                // order.
                int[] Ids(TargetType type) => FilteredAgent.FilterTarget(parameters, type).Select(e => e.ID).ToArray();

                Assert.Equal(new[] { 2, 3, 4 }, Ids(TargetType.AllTargetsWithoutSelf));
                // Enemies are the targets on a team other than the source's team 1, so the ally on
                // team 1 is left out.
                Assert.Equal(new[] { 3, 4 }, Ids(TargetType.AllEnemyTargets));
                // Of the enemies, only the one marked as core is kept.
                Assert.Equal(new[] { 4 }, Ids(TargetType.EnemyCoreFromTargets));
                // Nothing set as main target: the result is empty rather than holding null.
                Assert.Empty(Ids(TargetType.MainTarget));
            }
            finally { PlayerLoop.Reset(); }
        }

        [Fact]
        public void ForcedMovementWithNoMovementForItsHintFinishesAndLeavesTheEntity()
        {
            PlayerLoop.Reset();
            try
            {
                var source = At(1, 1, UnityEngine.Vector3.zero);
                var pulled = At(2, 2, UnityEngine.Vector3.zero);
                var configuration = new ForcedMovementConfiguration(2);
                // The only movement is tagged "pull" while the effect's hint is "push", so no
                // movement matches.
                configuration.Movements.Add(1, new TimelineEntityMovement(new RENSAREN.Core.Compatibility.Math.Vector2D(4, 0), "pull"));
                var parameters = new VisualActivityParameterBuilder(null).WithSource(source).WithTarget(pulled)
                    .WithEnvironmentParameter(configuration).Build();

                var effect = new GameObject("effect").AddComponent<ForcedMovementEffect>();
                effect.VisualizationHint = "push";
                var timeline = new RecordingTimeline();
                effect.Execute(timeline, parameters);
                PlayerLoop.RunFrames(5);

                // The entity stays at x 0, and the effect still reports finishing within five
                // frames even though no Duration is set.
                Assert.Equal(0f, pulled.GameObject.transform.position.x);
                Assert.Equal(new IVisualEffect[] { effect }, timeline.FinishedEffects);
            }
            finally { PlayerLoop.Reset(); }
        }

        [Fact]
        public void RunParticlesFinishesAgainOnTheSecondRunAfterItsParticlesWereCleanedUp()
        {
            PlayerLoop.Reset();
            try
            {
                var sparks = new GameObject("sparks");
                var system = sparks.AddComponent<ParticleSystem>();
                var main = system.main;
                // A non-looping system with a 0.1 s duration and a 0.1 s lifetime ends well inside
                // 30 frames, half a second.
                main.loop = false;
                main.duration = 0.1f;
                main.startLifetime = 0.1f;
                var effect = new GameObject("run").AddComponent<RunParticles>();
                effect.Particles = new[] { sparks };
                var timeline = new RecordingTimeline();

                effect.Execute(timeline, new VisualEffectParametersBuilder().Build());
                PlayerLoop.RunFrames(30);
                Assert.Equal(new IVisualEffect[] { effect }, timeline.FinishedEffects);

                // The cleaned-up particle object is gone; the timeline runs the effect again.
                effect.Execute(timeline, new VisualEffectParametersBuilder().Build());
                PlayerLoop.RunFrames(30);
                Assert.Equal(new IVisualEffect[] { effect, effect }, timeline.FinishedEffects);
            }
            finally { PlayerLoop.Reset(); }
        }

        [Fact]
        public void ShipValuesUpdateTellsTheTimelineItIsDone()
        {
            PlayerLoop.Reset();
            try
            {
                var parameters = new VisualActivityParameterBuilder(null).WithSource(At(1, 1, UnityEngine.Vector3.zero))
                    .WithSourceCore(At(2, 1, UnityEngine.Vector3.zero, core: true)).WithStatuesValueChanges(0, 0, 0, 0).Build();
                var effect = new GameObject("ship").AddComponent<UpdateShipValuesEffect>();
                var timeline = new RecordingTimeline();
                effect.Execute(timeline, parameters);

                Assert.Equal(new IVisualEffect[] { effect }, timeline.FinishedEffects);
            }
            finally { PlayerLoop.Reset(); }
        }

        [Fact]
        public void SoundPlayerWithTwoClipsOnOneObjectFinishesAfterTheLongerClip()
        {
            PlayerLoop.Reset();
            try
            {
                // The cast throws if the factory returns another controller type. The test calls
                // this controller's Update by hand after running frames, before each check.
                var controller = (AudioController)DefaultAudioControllerFactory.GetController();
                var speaker = new GameObject("speaker");
                var clips = new Dictionary<GameObject, List<AudioClip>>
                {
                    { speaker, new List<AudioClip> { AudioClip.Create("short", 4410, 1, 44100, false), AudioClip.Create("long", 22050, 1, 44100, false) } }
                };
                var effect = new GameObject("sound").AddComponent<PlayGetDamageSoundEffect>();
                var timeline = new RecordingTimeline();
                var player = new SoundEffectPlayer(effect, new AudioMixer(AudioChannel.ChannelType.Effects), clips, timeline);
                player.Play();
                // The reset comes right after Play, while both clips still run; the finish report
                // must still wait for the longer clip.
                player.ResetAndDeactivate();

                // 0.1 s and 0.5 s clips: the short one has ended, the long one still plays.
                PlayerLoop.RunFrames(12);
                controller.Update(TimeSpan.Zero);
                Assert.Empty(timeline.FinishedEffects);

                PlayerLoop.RunFrames(20);
                // 32 frames in all, about 0.53 s, is past the 0.5 s clip, so the effect has now
                // reported once.
                controller.Update(TimeSpan.Zero);
                Assert.Equal(new IVisualEffect[] { effect }, timeline.FinishedEffects);
            }
            finally { PlayerLoop.Reset(); }
        }

        [Fact]
        public void SpawnCommentForACharacterWithoutSoundsStillTellsTheTimelineItIsDone()
        {
            PlayerLoop.Reset();
            try
            {
                var source = At(1, 1, UnityEngine.Vector3.zero);
                // AgentSounds is added with no sounds set up on it.
                source.GameObject.AddComponent<RENSAREN.Content.Character.AgentSounds>();
                var effect = new GameObject("comment").AddComponent<PlaySpawnCommentEffect>();
                var timeline = new RecordingTimeline();
                effect.Execute(timeline, new VisualActivityParameterBuilder(null).WithSource(source).Build());

                // The report happens during Execute itself, with no frame run.
                Assert.Equal(new IVisualEffect[] { effect }, timeline.FinishedEffects);
            }
            finally { PlayerLoop.Reset(); }
        }

        [Fact]
        public void CleanupOfOtherAgentsTimelineStuffTellsTheTimelineItIsDone()
        {
            PlayerLoop.Reset();
            try
            {
                var timelineRoot = new GameObject("timeline");
                var own = new GameObject("own");
                own.transform.parent = timelineRoot.transform;
                new GameObject("other").transform.parent = timelineRoot.transform;
                var effect = new GameObject("cleanup").AddComponent<CleanupOtherAgentTimelineStuff>();
                // The effect sits under "own", a child of the timeline root; "other" is the
                // sibling it must remove.
                effect.transform.parent = own.transform;
                var timeline = new RecordingTimeline();
                effect.Execute(timeline, new VisualActivityParameterBuilder(null).WithSource(At(1, 1, UnityEngine.Vector3.zero)).Build());
                // A single frame is run before the children are checked.
                PlayerLoop.RunFrames(1);

                // Only "own" is left under the root; enumerating a Transform yields its direct
                // children.
                Assert.Equal(new[] { own.transform }, timelineRoot.transform.Cast<Transform>().ToArray());
                Assert.Equal(new IVisualEffect[] { effect }, timeline.FinishedEffects);
            }
            finally { PlayerLoop.Reset(); }
        }

        [Fact]
        public void ActionCamTellsTheTimelineItIsDoneOnceItsAnimationIsStarted()
        {
            PlayerLoop.Reset();
            try
            {
                var rig = new GameObject("actioncam");
                var animator = rig.AddComponent<Animator>();
                // The camera is a child of the rig, which carries both the Animator and the
                // effect.
                new GameObject("camera").AddComponent<Camera>().transform.parent = rig.transform;
                var effect = rig.AddComponent<PlayActionCam>();
                effect.AnimationId = 2;
                var timeline = new RecordingTimeline();
                effect.Execute(timeline, new VisualActivityParameterBuilder(null).WithSource(At(1, 1, new UnityEngine.Vector3(3, 0, 0))).Build());

                // AnimationId 2 ends up in the Animator's integer parameter "Action", set during
                // Execute with no frame run.
                Assert.Equal(2, animator.GetInteger("Action"));
                Assert.Equal(new IVisualEffect[] { effect }, timeline.FinishedEffects);
            }
            finally { PlayerLoop.Reset(); }
        }

        [Fact]
        public void SoundPlayerWhoseClipEndedBeforeTheResetFinishesOnTheReset()
        {
            PlayerLoop.Reset();
            try
            {
                var controller = (AudioController)DefaultAudioControllerFactory.GetController();
                var clips = new Dictionary<GameObject, List<AudioClip>>
                {
                    { new GameObject("speaker"), new List<AudioClip> { AudioClip.Create("short", 4410, 1, 44100, false) } }
                };
                var effect = new GameObject("sound").AddComponent<PlayGetDamageSoundEffect>();
                var timeline = new RecordingTimeline();
                var player = new SoundEffectPlayer(effect, new AudioMixer(AudioChannel.ChannelType.Effects), clips, timeline);
                // Play returns an object whose HasFinished reports the end of playback.
                var finished = player.Play();

                // The 0.1 s clip has ended before the timeline is reset.
                PlayerLoop.RunFrames(12);
                controller.Update(TimeSpan.Zero);
                // The clip has already ended, so ResetAndDeactivate itself reports the finish,
                // exactly once, and HasFinished is true.
                player.ResetAndDeactivate();

                Assert.True(finished.HasFinished);
                Assert.Equal(new IVisualEffect[] { effect }, timeline.FinishedEffects);
            }
            finally { PlayerLoop.Reset(); }
        }
    }
}
