/*
 * Destroys its own GameObject in Awake when the flag for the running player platform is set. By
 * default, desktop players drop the object, and web, Android and iOS keep it.
 */
using UnityEngine;

namespace RENSAREN.Content.Effects
{
    public class KillParentBasedOnPlatform : MonoBehaviour
    {
        public bool KillOnWin = true;
        public bool KillOnOSX = true;
        public bool KillOnLinux = true;
        public bool KillOnWeb = false;
        public bool KillOnAndroid = false;
        public bool KillOnIos = false;

        public void Awake()
        {
            // Platforms without a case, the editor among them, fall through untouched, so the
            // object survives whatever the flags say.
            switch (Application.platform)
            {
                case RuntimePlatform.WindowsPlayer:
                    if (KillOnWin)Destroy(gameObject);
                    break;
                case RuntimePlatform.Android:
                    if (KillOnAndroid) Destroy(gameObject);
                    break;
                    case RuntimePlatform.IPhonePlayer:
                    if (KillOnIos) Destroy(gameObject);
                    break;
                    case RuntimePlatform.LinuxPlayer:
                    if (KillOnLinux) Destroy(gameObject);
                    break;
                    case RuntimePlatform.OSXPlayer:
                    if (KillOnOSX) Destroy(gameObject);
                    break;
                    // Both web player platforms share the one KillOnWeb flag.
                    case RuntimePlatform.OSXWebPlayer:
                    case RuntimePlatform.WindowsWebPlayer:
                    if (KillOnWeb) Destroy(gameObject);
                    break;
                

            }
        }
    }
}
