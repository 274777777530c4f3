/*
 * Debug module with a single Signout button that signs the user out through the platform and then
 * calls Toggle on the debug menu. Its other lifecycle methods do nothing.
 */
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;

namespace RENSAREN.Client.Debugging.Modules
{
    [IgnoreForCoverage]
    internal class UserModule : IDebugMenuModule
    {
        private readonly Dalvevio.Platform.IPlatform mPlatform;
        private readonly IDebugMenu mDebugMenu;

        public UserModule(Dalvevio.Platform.IPlatform platform, IDebugMenu debugMenu)
        {
            mPlatform = platform;
            mDebugMenu = debugMenu;
        }
        
        public void Start()
        {
        }

        public void Update()
        {
        }

        public void OnWindowGui()
        {
            if (GUILayout.Button("Signout"))
            {
                mPlatform.SignOut();
                mDebugMenu.Toggle();
            }
        }

        public void OnOpen()
        {
        }
    }
}
