using RENSAREN.Client.Interfaces.RuntimePlatforms;
using UnityEngine;

namespace RENSAREN.Client.Debugging.Modules
{
    /// <summary>
    /// DebugConfigModule is a debug menu module that shows the runtime platform's configuration
    /// text in a text area. Its other lifecycle methods do nothing.
    /// </summary>
    public class DebugConfigModule : IDebugMenuModule
    {
        private readonly IRuntimePlatform mRuntimePlatform;

        public DebugConfigModule(IRuntimePlatform runtimePlatform)
        {
            mRuntimePlatform = runtimePlatform;
        }

        public void Start()
        {
        }

        public void Update()
        {
        }

        public void OnWindowGui()
        {
            // The text TextArea returns is not stored, so the area always shows the current
            // configuration.
            GUILayout.TextArea(mRuntimePlatform.Configuration);
        }

        public void OnOpen()
        {
        }
    }
}
