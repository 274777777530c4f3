/*
 * Plays a list of camera shakes for testing. On enable it looks up the game camera controller and
 * resets the test flags and timer. Each Update then fires every test whose StartOffset, in seconds
 * since enabling, has passed. Each test fires once; when all have fired the component disables
 * itself, and re-enabling replays the sequence.
 */
using System;
using RENSAREN.Core.Compatibility.Coverage;
using RENSAREN.UnityCommons.Visualization.JANCamera;
using System.Collections.Generic;
using UnityEngine;

namespace RENSAREN.UnityCommons.LevelDesignScripts {
    [IgnoreForCoverage]
    public class CameraShakeTester : MonoBehaviour {
        [Serializable]
        public class CameraShakeTest {
            public CameraShakeParameters Parameters;
            /// <summary>
            /// Not serialized, so it is runtime-only state and never saved with the test list.
            /// </summary>
            [NonSerialized]
            public bool Started;
            public float StartOffset;
        }

        private IUnityCameraController mCameraComponent;
        private float mT;
        public List<CameraShakeTest> Tests = new List<CameraShakeTest>();
        public Transform ShakeTransform;


        private void OnEnable() {
            mCameraComponent = FindObjectOfType<GameCameraUnityComponent>().GetCameraController();
            foreach (var test in Tests) {
                test.Started = false;
            }
            mT = 0f;
        }

        private void Update() {
            mT += Time.deltaTime;

            // With an empty Tests list, finished stays true and the component disables itself on
            // its first Update.
            var finished = true;
            foreach (var test in Tests) {
                if (!test.Started && mT > test.StartOffset) {
                    mCameraComponent.ShakeCamera(test.Parameters);
                    test.Started = true;
                }
                finished &= test.Started;
            }
            if (finished) {
                enabled = false;
            }
        }
    }
}
