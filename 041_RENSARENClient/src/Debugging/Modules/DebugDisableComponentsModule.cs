/*
 * Draws one checkbox per supplied component, labelled with its type name, and writes the checkbox
 * state straight back to the component's enabled flag on each GUI pass. A null array draws
 * nothing.
 */
namespace RENSAREN.Client.Debugging.Modules
{
    using UnityEngine;

    public class DebugDisableComponentsModule : IDebugMenuModule
    {
        private readonly MonoBehaviour[] mDisableableComponents;

        public DebugDisableComponentsModule(MonoBehaviour[] disableableComponents)
        {
            this.mDisableableComponents = disableableComponents;
        }

        public void Start()
        {
        }

        public void Update()
        {
        }

        public void OnWindowGui()
        {
            if (this.mDisableableComponents == null)
            {
                return;
            }

            GUILayout.BeginVertical("box");

            for (var i = 0; i < this.mDisableableComponents.Length; i++)
            {
                var v = this.mDisableableComponents[i];
                // Unchecking a box disables that component itself, so Unity stops calling its
                // Update until it is turned back on.
                v.enabled = GUILayout.Toggle(v.enabled, v.GetType().Name);
            }

            GUILayout.EndVertical();
            GUILayout.Space(20);
        }

        public void OnOpen()
        {
        }
    }
}
