/*
 * Keeps a single scene-wide debug display for marking grid positions, reached through the static
 * Instance. Create disposes any previous instance and builds a new one. Its constructor
 * instantiates the debugging prefab and takes the BulletDistributionDebugComponent from it, and
 * AddPosition forwards each marker to that component together with the gameworld. Destroy disposes
 * the instance and clears Instance. Separately, static helpers instantiate the field and
 * round-marker prefabs on request; those copies are not attached to the debugging root and Dispose
 * does not destroy them.
 */
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.UnityCommons.ResourceLoading;
using System;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.Unity.Implementations.Debugging;
using UnityEngine;

namespace RENSAREN.Client.Visualization.Debugging
{
    public class BulletDistributionDebugVisualization : IDisposable
    {
        private const string PREFAB_TURN_DEBUGGING = "Prefabs/Debug/BulletDistributionDebugging";

        public static BulletDistributionDebugVisualization Instance;

        private readonly BulletDistributionDebugComponent mBulletDistributionDebugComponent;

        private readonly IGameworldInstance mGameworldInstance;

        /// <summary>
        /// The static prefab fields are loaded once, when the type is first initialized, and every
        /// instance shares them.
        /// </summary>
        private static readonly GameObject sDebuggingPrefab =
            new LocalResourceLoader().LoadResource<GameObject>(PREFAB_TURN_DEBUGGING);

        private const string PREFAB_ASSESSMENT_FIELD = "Prefabs/AIDebug/AssessedField";

        private const string PREFAB_ROUND_MARKER = "Prefabs/Debug/RoundMarker";

        public static readonly GameObject sFieldPrefab =
            new LocalResourceLoader().LoadResource<GameObject>(PREFAB_ASSESSMENT_FIELD);

        public static readonly GameObject sRoundMarkerPrefab =
            new LocalResourceLoader().LoadResource<GameObject>(PREFAB_ROUND_MARKER);

        private GameObject mDebuggingRoot;

        public BulletDistributionDebugVisualization(IGameworldInstance gameworldInstance)
        {
            mGameworldInstance = gameworldInstance;
            mDebuggingRoot = InstantiateDebuggingPrefab();
            // The prefab must carry a BulletDistributionDebugComponent; otherwise this field is
            // null and AddPosition fails.
            mBulletDistributionDebugComponent = mDebuggingRoot.GetComponent<BulletDistributionDebugComponent>();
        }

        public void Dispose()
        {
            // Clearing the reference afterwards makes a second Dispose do nothing.
            if (mDebuggingRoot != null)
            {
                UnityEngine.Object.Destroy(mDebuggingRoot);
                mDebuggingRoot = null;
            }
        }

        public static void Create(IGameworldInstance gameworldInstance)
        {
            // Tearing down the previous instance first means Create never leaves two debugging
            // roots alive.
            Destroy();
            Instance = new BulletDistributionDebugVisualization(gameworldInstance);
        }

        public static void Destroy()
        {
            if (Instance != null)
            {
                Instance.Dispose();
                Instance = null;
            }
        }

        public void AddPosition(IntVector2D position, Color color, MarkerType markerType)
        {
            mBulletDistributionDebugComponent.PlacePrefab(mGameworldInstance, position, color, markerType);
        }

        private static GameObject InstantiateDebuggingPrefab()
        {
            return UnityEngine.Object.Instantiate(sDebuggingPrefab);
        }

        public static GameObject InstantiateFieldPrefab()
        {
            return UnityEngine.Object.Instantiate(sFieldPrefab);
        }

        public static GameObject InstantiateRoundMarkerPrefab()
        {
            return UnityEngine.Object.Instantiate(sRoundMarkerPrefab);
        }
    }
}
