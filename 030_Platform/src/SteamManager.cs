using System;
using System.Text;
using Dalvevio.Platform;
using RENSAREN.Core.Compatibility.Logging;
using Steamworks;

/// <summary>
/// Owns the link to the Steam client. The static flag allows only one successful SteamAPI.Init per
/// process session.
/// </summary>
public class SteamManager : IDisposable{
    private static bool s_EverInialized;
    private bool m_bInitialized;

    private SteamAPIWarningMessageHook_t m_SteamAPIWarningMessageHook;
    public bool Initialized => m_bInitialized;

    //-----------------------------------------------------------------------------
    // Purpose: Debug text hook, gets text output from Steam
    //-----------------------------------------------------------------------------
    static void SteamAPIDebugTextHook(int nSeverity, StringBuilder pchDebugText) {
        Logger.Default.Warning(pchDebugText.ToString());
    }

    public SteamManager(IApplication application) {
        // s_EverInialized is set only after Init succeeds, so a failed attempt does not block a
        // later construction.
        if (s_EverInialized) {
            throw new Exception("Tried to Initialize the SteamAPI twice in one session!");
        }

        // The Packsize and DllCheck results are only logged. Construction carries on to
        // SteamAPI.Init either way.
        if (!Packsize.Test()) {
            Logger.Default.Error("[Steamworks.NET] Packsize Test returned false, the wrong version of Steamworks.NET is being run in this platform.", this);
        }

        if (!DllCheck.Test()) {
            Logger.Default.Error("[Steamworks.NET] DllCheck Test returned false, One or more of the Steamworks binaries seems to be the wrong version.", this);
        }

        // If Steam is not running or the game wasn't started through Steam, SteamAPI_Init() fails
        m_bInitialized = SteamAPI.Init();

        // If Init fails, the instance stays uninitialized, and Dispose, Update and
        // GetSteamLanguage then skip every Steam call.
        if (!m_bInitialized) {
            Logger.Default.Warning("[Steamworks.NET] SteamAPI_Init() failed.", this);
            return;
        }

        // The delegate is kept in a field so it stays referenced for as long as native Steam code
        // holds the hook.
        if (m_SteamAPIWarningMessageHook == null) {
            //Set up our callback to receive warning messages from Steam.
            //You must launch with "-debug_steamapi" in the launch args to receive warnings.
            m_SteamAPIWarningMessageHook = SteamAPIDebugTextHook;
            SteamClient.SetWarningMessageHook(m_SteamAPIWarningMessageHook);
        }
        s_EverInialized = true;
    }

    public void Dispose() {
        if (!m_bInitialized) {
            return;
        }

        Logger.Debug.Info("Shutdown steamapi");
        SteamAPI.Shutdown();
    }

    public void Update() {
        if (Initialized) {
            SteamAPI.RunCallbacks();
        }
    }

    public string GetSteamLanguage() {
        // The "english" fallback maps to "English" in Platform.GetPlatformLanguage.
        return m_bInitialized ? SteamApps.GetCurrentGameLanguage() : "english";
    }
}
