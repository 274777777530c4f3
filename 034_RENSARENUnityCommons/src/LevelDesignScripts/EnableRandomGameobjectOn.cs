/*
 * Activates one randomly chosen object and deactivates the others, at the lifecycle callback
 * selected by ExecuteOn. The candidates are either the direct children of this transform or the
 * GameObjects array. Each Unity callback compares the enum and forwards to Execute, which can also
 * be run from the inspector's context menu.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

namespace RENSAREN.UnityCommons.LevelDesignScripts
{
    public class EnableRandomGameobjectOn : MonoBehaviour
    {
        public enum ExecuteOnFunction
        {
            Awake,
            OnEnable,
            Start,
            OnDisable,
            OnDestroy
        }

        public ExecuteOnFunction ExecuteOn;

        public GameObject[] GameObjects;
        /// <summary>
        /// When set, only direct children are candidates and the GameObjects array is ignored.
        /// </summary>
        public bool UseChildren;

        private void Awake()
        {
            if (ExecuteOn == ExecuteOnFunction.Awake)
                Execute();
        }

        private void OnEnable()
        {
            if (ExecuteOn == ExecuteOnFunction.OnEnable)
                Execute();
        }

        private void Start()
        {
            if (ExecuteOn == ExecuteOnFunction.Start)
                Execute();
        }

        private void OnDisable()
        {
            if (ExecuteOn == ExecuteOnFunction.OnDisable)
                Execute();
        }

        private void OnDestroy()
        {
            if (ExecuteOn == ExecuteOnFunction.OnDestroy)
                Execute();
        }

        [ContextMenu("Execute")]
        private void Execute()
        {
            if (UseChildren)
            {
                int objects = transform.childCount;
                if (objects < 1)
                    return;

                // A single candidate is activated with no random draw and no other object touched.
                if (objects == 1)
                {
                    transform.GetChild(0).gameObject.SetActive(true);
                    return;
                }

                // The integer Range excludes its maximum, so three children give an index of 0, 1
                // or 2, each equally likely.
                int randIndex = UnityEngine.Random.Range(0, objects);
                for (int i = 0; i < objects; ++i)
                {
                    transform.GetChild(i).gameObject.SetActive(i == randIndex);
                }
            }
            else
            {
                int objects = GameObjects.Length;
                if (objects < 1)
                    return;

                if (objects == 1)
                {
                    GameObjects[0].SetActive(true);
                    return;
                }

                int randIndex = UnityEngine.Random.Range(0, objects);
                for (int i = 0; i < objects; ++i)
                {
                    // Every other entry is switched off, including one left active by an earlier
                    // run, so repeated OnEnable runs reshuffle the choice.
                    GameObjects[i].SetActive(i == randIndex);
                }
            }
        }
    }
}
