/*
 * Activates, deactivates or toggles Target from the single lifecycle callback chosen by ExecuteOn.
 * Each callback checks that choice and calls Execute, which does nothing when Target is unset.
 */
using UnityEngine;

namespace RENSAREN.UnityCommons.LevelDesignScripts
{
    public class SetGameobjectStateOn : MonoBehaviour
    {
        /// <summary>
        /// The default is Awake, the first member. OnEnable and OnDisable fire on every enable and
        /// disable, so those choices repeat, while Awake, Start and OnDestroy run once per
        /// instance.
        /// </summary>
        public enum ExecuteOnFunction
        {
            Awake,
            OnEnable,
            Start,
            OnDisable,
            OnDestroy
        }

        public enum States
        {
            Active,
            Deactivate,
            Toggle
        }
        public ExecuteOnFunction ExecuteOn;
        public GameObject Target;
        public States State;

        private void Awake()
        {
            if (ExecuteOn == ExecuteOnFunction.Awake)
            {
                Execute();
            }
        }

        private void OnEnable()
        {
            if (ExecuteOn == ExecuteOnFunction.OnEnable)
            {
                Execute();
            }
        }

        private void Start()
        {
            if (ExecuteOn == ExecuteOnFunction.Start)
            {
                Execute();
            }
        }

        private void OnDisable()
        {
            if (ExecuteOn == ExecuteOnFunction.OnDisable)
            {
                Execute();
            }
        }

        private void OnDestroy()
        {
            if (ExecuteOn == ExecuteOnFunction.OnDestroy)
            {
                Execute();
            }
        }

        private void Execute()
        {
            if (Target != null)
            {
                switch (State)
                {
                    case States.Active:
                        Target.SetActive(true);
                        break;
                    case States.Deactivate:
                        Target.SetActive(false);
                        break;
                    // Toggle flips activeSelf, the object's own flag, so a Target under an
                    // inactive parent becomes active itself but stays hidden in the hierarchy.
                    case States.Toggle:
                        Target.SetActive(!Target.activeSelf);
                        break;
                }
            }
        }
    }
}
