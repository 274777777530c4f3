/*
 * Tests shared Unity-side helpers: grid cell and link sampling, audio lookup across local
 * resources and asset bundles, and the messaging system. Also body look-at transitions, keyframe
 * playback, paperdoll scene pooling, camera zoom and mission end condition export. Each test
 * builds the object under test directly. Where an interface is needed, it uses a small local
 * implementation (Bundle, LocalClips) or a fake from ClientCommandsTests. It then checks the end
 * state after a short, fixed sequence of calls. Layer gives the sampling tests one layer's game
 * logic parameters with only walkability and cover varied.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using RENSAREN.UnityCommons.Gameplay.Levelrepresentation;
using RENSAREN.UnityCommons.Interfaces.Animation;
using RENSAREN.UnityCommons.ResourceLoading;
using RENSAREN.UnityCommons.Wrapper;
using UnityEngine;
using Xunit;

namespace RENSAREN.Tests
{
    public class UnityCommonsTests
    {
        /// <summary>
        /// Every layer built here leaves line of sight unblocked, disallows corner cutting, has no
        /// concealment and default height conquering. Cover defaults to NoCover.
        /// </summary>
        private static GameLogicParameters Layer(CellWalkableType walkability, CellCoverType cover = CellCoverType.NoCover)
        {
            return new GameLogicParameters(cover, walkability, CellLoSBlockingType.IsNotBlocking,
                CellCutCornerType.NotAllowed, CellConcealmentType.None, HeightConquerType.Default);
        }

        [Fact]
        public void SampledLayersMergeIntoOneLinkWithNotWalkableWinningAndCoverKeepingItsHighestTop()
        {
            // The link starts from an unassigned layer and is Reset before any merge.
            var link = new LinkViewModel(Layer(CellWalkableType.Unassigned));
            link.Reset();

            // An unassigned layer leaves the link as it was; a walkable one makes it walkable.
            link.MergeWith(Layer(CellWalkableType.Unassigned), 1f, 0f);
            Assert.Equal(CellWalkableType.Unassigned, link.Walkability);
            link.MergeWith(Layer(CellWalkableType.Walkable), 1f, 0f);
            Assert.Equal(CellWalkableType.Walkable, link.Walkability);

            // One blocked layer blocks the link for good, whatever is sampled after it.
            link.MergeWith(Layer(CellWalkableType.NotWalkable), 1f, 0f);
            link.MergeWith(Layer(CellWalkableType.Walkable), 1f, 0f);
            Assert.Equal(CellWalkableType.NotWalkable, link.Walkability);

            // Cover is taken from the layers that give it, at the highest top-down height seen.
            link.MergeWith(Layer(CellWalkableType.Walkable, CellCoverType.Cover), 1.5f, 0f);
            link.MergeWith(Layer(CellWalkableType.Walkable, CellCoverType.Cover), 0.8f, 0f);
            link.MergeWith(Layer(CellWalkableType.Walkable), 2.5f, 0f);
            Assert.Equal(CellCoverType.Cover, link.Cover);
            // 1.5 beats the later 0.8. The 2.5 layer gives no cover, so its height is not taken.
            Assert.Equal(1.5f, link.CoverHeight);
        }

        [Fact]
        public void ACellSampledAgainKeepsNothingOfABlockingColliderThatIsGone()
        {
            var cell = new CellViewModel();
            // The first sampling pass: a not walkable layer plus a blocking line-of-sight entry at
            // height 2.
            cell.MergeCellLogicParameters(Layer(CellWalkableType.NotWalkable));
            cell.AddLineOfSightData(CellLoSBlockingType.IsBlocking, 2f, 0f);

            // The next sampling pass finds only a walkable floor in the cell.
            cell.Reset();
            cell.AddLineOfSightData(CellLoSBlockingType.IsNotBlocking, 0f, 0f);
            cell.MergeCellLogicParameters(Layer(CellWalkableType.Walkable));

            Assert.Equal(CellWalkableType.Walkable, cell.Walkability);
            // The blocking entry from before Reset is gone, and the non-blocking entry added after
            // it leaves the list empty.
            Assert.Empty(cell.LineOfSightData);
        }

        /// <summary>
        /// An IAssetBundle over a dictionary, with no engine bundle behind it. Load ignores the
        /// type and returns null for an unknown name.
        /// </summary>
        private sealed class Bundle : IAssetBundle
        {
            public readonly System.Collections.Generic.Dictionary<string, object> Assets = new System.Collections.Generic.Dictionary<string, object>();
            public AssetBundle AssetBundle { get { return null; } }
            public object Load(string name, System.Type type) { object asset; return Assets.TryGetValue(name, out asset) ? asset : null; }
            public void Unload(bool unload) { }
        }

        /// <summary>
        /// Only LoadAudioClip works: it wraps a clip found by path or returns null. Generic
        /// resources are always null, and LoadText never calls back.
        /// </summary>
        private sealed class LocalClips : IResourceLoader
        {
            public readonly System.Collections.Generic.Dictionary<string, AudioClip> Clips = new System.Collections.Generic.Dictionary<string, AudioClip>();
            public T LoadResource<T>(string path) where T : Object { return null; }
            public Dalvevio.Core.Unity.Interfaces.IAudioClip LoadAudioClip(string path) { AudioClip clip; return Clips.TryGetValue(path, out clip) ? new Dalvevio.Core.Unity.AudioClip(clip) : null; }
            public void LoadText(string path, System.Action<RENSAREN.UnityCommons.Utilities.LoadResult<string>> callback) { }
        }

        [Fact]
        public void AudioComesFromLocalResourcesFirstThenTheCommonBundleThenTheLocalizedOne()
        {
            // Three distinct one-sample clips, so Assert.Same can tell which source answered.
            AudioClip local = AudioClip.Create("local", 1, 1, 44100, false), common = AudioClip.Create("common", 1, 1, 44100, false), localized = AudioClip.Create("localized", 1, 1, 44100, false);
            var localClips = new LocalClips();
            localClips.Clips["a"] = local;
            var commonBundle = new Bundle();
            commonBundle.Assets["a"] = common;
            commonBundle.Assets["b"] = common;
            var localizedBundle = new Bundle();
            localizedBundle.Assets["b"] = localized;
            localizedBundle.Assets["c"] = localized;
            // Clip layout: "a" is local and common, "b" common and localized, "c" only localized,
            // "d" nowhere.
            var bundleLoader = new LocalizedLocalizedAssetBundleResourceLoader();
            var provider = new LocalizedAssetsProvider(null, bundleLoader, localClips);

            // Before the bundles are set, a clip missing locally can't be had.
            Assert.Null(provider.LoadAudioClip("b"));
            bundleLoader.SetAssetBundle(localizedBundle);
            bundleLoader.SetCommonAssetBundle(commonBundle);

            // Local wins over common for "a".
            Assert.Same(local, provider.LoadAudioClip("a").EngineObject);
            // Common wins over localized for "b".
            Assert.Same(common, provider.LoadAudioClip("b").EngineObject);
            Assert.Same(localized, provider.LoadAudioClip("c").EngineObject);
            Assert.Null(provider.LoadAudioClip("d"));
        }

        [Fact]
        public void AReceiverThatUnregistersOnAMessageLeavesTheNextReceiverGettingIt()
        {
            var messaging = new RENSAREN.UnityCommons.Messaging.MessagingSystem();
            var received = new System.Collections.Generic.List<string>();
            System.Action<string> once = null;
            // Unregisters itself from inside its own handler while the first message is still
            // being delivered.
            once = m => { received.Add("once " + m); messaging.Unregister(once); };
            messaging.Register(once);
            messaging.Register<string>(m => received.Add("always " + m));

            messaging.SendMessage("a");
            messaging.SendMessage("b");

            // "once a" comes before "always a", following registration order. The second receiver
            // still gets "a" in that same send, and "b" reaches only it.
            Assert.Equal(new[] { "once a", "always a", "always b" }, received);
        }

        [Fact]
        public void ALookAtQueuedWithZeroDurationSnapsToItsTarget()
        {
            var utilities = ClientCommandsTests.Fake<RENSAREN.UnityCommons.Interfaces.Visualization.Animation.IAnimationUtilities>.Create();
            var looks = new System.Collections.Generic.List<BodyTransitionInfo>();
            // Records the BodyTransitionInfo of each LookAt call.
            utilities.Answers["LookAt"] = a => { looks.Add((BodyTransitionInfo)a[0]); return null; };
            var transition = new RENSAREN.UnityCommons.Animation.BodyPart.BodyAnimationTransition();

            // Look-at point (1, 2, 3) with weights 1 and 0.5, queued with a duration of 0.
            // BodyWeight later reports the first weight.
            transition.SetTarget(new TargetConfiguration(new BodyTransitionInfo(new Vector3(1, 2, 3), 1f, 0.5f), 0f, null));
            // A single 0.1 step is enough: the first LookAt already carries the full target.
            transition.Update(utilities.Object, 0.1f);

            Assert.Equal(new Vector3(1, 2, 3), looks[0].LookAt);
            Assert.Equal(1f, looks[0].BodyWeight);
        }

        [Fact]
        public void AKeyframeAnimationEndsOnItsLastKeysValue()
        {
            var position = Vector3.zero;
            // The animator writes each value it computes into position.
            var animator = new RENSAREN.UnityCommons.KeyframeAnimation.Animators.Vector3Animator(p => position = p);
            var start = new RENSAREN.UnityCommons.KeyframeAnimation.Keyframe();
            start.Add(animator, Vector3.zero, RENSAREN.UnityCommons.KeyframeAnimation.Easing.LinearFunction.Instance);
            var end = new RENSAREN.UnityCommons.KeyframeAnimation.Keyframe();
            end.Add(animator, new Vector3(4, 0, 0), RENSAREN.UnityCommons.KeyframeAnimation.Easing.LinearFunction.Instance);
            var manager = new RENSAREN.UnityCommons.KeyframeAnimation.AnimationManager();
            manager.AddKeyframe(0, start);
            manager.AddKeyframe(1000, end);

            // The second step passes the end, so time is clamped to the last key and playback stops.
            manager.Update(0.75f);
            manager.Update(0.5f);

            // The clamp leaves x at the last key's 4, rather than letting the linear slope run
            // past it.
            Assert.Equal(new Vector3(4, 0, 0), position);
        }

        /// <summary>
        /// Two inventories ask for a paperdoll before either has set its model: each gets its own
        /// pooled scene.
        /// </summary>
        [Fact]
        public void EachPaperdollAskedForGetsItsOwnSceneBeforeAnyModelIsSet()
        {
            const string sceneName = "UnityCommonsTestsPaperdoll";
            // On each load of the test scene, builds a Root holding PaperdollRoot (with its
            // component), _CameraAnchor and a Camera, and moves it into that scene. Loads of other
            // scenes are ignored.
            System.Action<UnityEngine.SceneManagement.Scene, UnityEngine.SceneManagement.LoadSceneMode> furnish = (scene, mode) =>
            {
                if (scene.name != sceneName)
                    return;
                var root = new GameObject("Root");
                new GameObject("PaperdollRoot").AddComponent<RENSAREN.UnityCommons.Paperdolls.PaperdollRootComponent>().transform.SetParent(root.transform);
                new GameObject("_CameraAnchor").transform.SetParent(root.transform);
                new GameObject("Camera").AddComponent<Camera>().transform.SetParent(root.transform);
                UnityEngine.SceneManagement.SceneManager.MoveGameObjectToScene(root, scene);
            };
            UnityEngine.SceneManagement.SceneManager.sceneLoaded += furnish;
            var paperdolls = new RENSAREN.UnityCommons.Paperdolls.PaperdollManager(new RENSAREN.UnityCommons.Paperdolls.PaperdollSceneManager(null, sceneName, 2));
            try
            {
                // Loaded twice additively, so two furnished scenes exist before either paperdoll
                // is asked for.
                UnityEngine.SceneManagement.SceneManager.LoadScene(sceneName, UnityEngine.SceneManagement.LoadSceneMode.Additive);
                UnityEngine.SceneManagement.SceneManager.LoadScene(sceneName, UnityEngine.SceneManagement.LoadSceneMode.Additive);

                var first = paperdolls.SetupPaperdoll();
                Assert.NotNull(first);
                // A second request, still without any model set, gets a different paperdoll.
                Assert.NotSame(first, paperdolls.SetupPaperdoll());
            }
            finally
            {
                UnityEngine.SceneManagement.SceneManager.sceneLoaded -= furnish;
                paperdolls.Dispose();
            }
        }

        [Fact]
        public void AZoomWithinBoundsEndsAtTheAskedDistanceWhateverTheInterpolationCurve()
        {
            var configuration = ScriptableObject.CreateInstance<RENSAREN.UnityCommons.ScriptableObjects.CameraConfigurationScriptableObject>();
            // The asked distance of 10 lies within the 3 to 15 zoom range.
            configuration.ZoomExtends = new Vector2(3f, 15f);
            configuration.InterpolationCurve = AnimationCurve.EaseInOut(0f, 0f, 1f, 1f);
            configuration.PitchExtendsInterpolationCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
            var distance = new GameObject("Distance").transform;
            // The camera starts 5 units out, on negative z.
            distance.localPosition = new Vector3(0f, 0f, -5f);
            var camera = new RENSAREN.UnityCommons.Visualization.JANCamera.UnityCameraController
            {
                CameraComponent = ClientCommandsTests.Fake<RENSAREN.UnityCommons.Visualization.JANCamera.IGameCameraComponent>.Create().Object,
                CameraConfiguration = configuration,
                PitchTransform = new GameObject("Pitch").transform,
                DistanceTransform = distance
            };

            // A zoom to 10 with 1 as its second argument, then a single update of 1, so the zoom's
            // end state is read.
            camera.ZoomTo(10f, 1f, () => { });
            camera.Update(1f);

            // Compared to three decimals. The ease-in-out curve ends at 1 when t is 1, as a linear
            // one would.
            Assert.Equal(-10f, distance.localPosition.z, 3);
        }

        [Fact]
        public void AStatusValueVictoryConditionIsExportedWithTheComparisonItWasGiven()
        {
            var team = ScriptableObject.CreateInstance<RENSAREN.UnityCommons.Gameplay.MissionEnd.TeamConfiguration>();
            // Adding by type creates the condition as the first entry of
            // EditorEndMissionConditions, which the cast on the next line relies on.
            team.Add(typeof(RENSAREN.UnityCommons.Gameplay.MissionEnd.GameworldStatusValueEditorCondition));
            ((RENSAREN.UnityCommons.Gameplay.MissionEnd.GameworldStatusValueEditorCondition)team.EditorEndMissionConditions[0]).Comparer =
                Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger.StatusValueThresholdComparison.Lesser;

            // The exported status value condition keeps the Lesser comparison set in the editor
            // condition.
            Assert.Equal(Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger.StatusValueThresholdComparison.Lesser,
                team.GetVictoryConditions().GameworldStatusValueVictoryConditions[0].Comparer);
        }
    }
}
