/*
 * Shows each supplied string as a label inside a box, in array order; a null array draws nothing.
 */
namespace RENSAREN.Client.Debugging.Modules
{
    using UnityEngine;

    public class DebugStaticInfoModule : IDebugMenuModule
    {
        private readonly string[] mInfos;

        public DebugStaticInfoModule(string[] infos)
        {
            // The array is kept by reference, so changes to its elements show on the next draw.
            this.mInfos = infos;
        }

        public void Start()
        {
        }

        public void Update()
        {
        }

        public void OnWindowGui()
        {
            if (this.mInfos == null)
            {
                return;
            }

            GUILayout.BeginVertical("box");

            for (var i = 0; i < this.mInfos.Length; i++)
            {
                GUILayout.Label(this.mInfos[i]);
            }

            GUILayout.EndVertical();
        }

        public void OnOpen()
        {
        }
    }
}
