// Stand-in for the Unity engine's platform classes (Application, PlayerPrefs, Screen, SystemInfo,
// Cursor, QualitySettings). Paths live under one folder named by the UNITY_STANDIN_DATA environment
// variable (default: ./UnityStandInData under the current directory); PlayerPrefs are kept in a file
// there.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's platform classes for a batch-mode player with no window or graphics device.
    /// Every path is a folder created on demand under StandInRoot. PlayerPrefs and the device id
    /// are files in the Persistent folder. Most device, screen and graphics values are fixed.
    /// </summary>
    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, OSXDashboardPlayer = 4, WindowsWebPlayer = 5,
        WindowsEditor = 7, IPhonePlayer = 8, PS3 = 9, XBOX360 = 10, Android = 11, NaCl = 12, LinuxPlayer = 13,
        FlashPlayer = 15, LinuxEditor = 16, WebGLPlayer = 17, MetroPlayerX86 = 18, WSAPlayerX86 = 19, MetroPlayerX64 = 20,
        WSAPlayerX64 = 21, MetroPlayerARM = 22, WSAPlayerARM = 23, WP8Player = 24, BB10Player = 25, BlackBerryPlayer = 26,
        TizenPlayer = 27, PSP2 = 28, PS4 = 29, PSM = 30, XboxOne = 31, SamsungTVPlayer = 32, WiiU = 33, tvOS = 34, Switch = 35,
        Lumin = 36, Stadia = 37, CloudRendering = 38, PS5 = 39
    }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
        Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
        Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
        Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown, Hungarian = Hugarian
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum ThreadPriority { Low = 0, BelowNormal = 1, Normal = 2, High = 4 }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public delegate void LowMemoryCallback();

        /// <summary>The folder everything the stand-in reads and writes lives under.</summary>
        public static string StandInRoot
        {
            get
            {
                var root = Environment.GetEnvironmentVariable("UNITY_STANDIN_DATA");
                if (string.IsNullOrEmpty(root)) root = Path.Combine(Directory.GetCurrentDirectory(), "UnityStandInData");
                return Path.GetFullPath(root);
            }
        }
        private static string Folder(string name)
        {
            var p = Path.Combine(StandInRoot, name);
            Directory.CreateDirectory(p);
            return p.Replace('\\', '/');
        }

        public static string dataPath { get { return Folder("Data"); } }
        public static string persistentDataPath { get { return Folder("Persistent"); } }
        public static string streamingAssetsPath { get { return Folder("StreamingAssets"); } }
        public static string temporaryCachePath { get { return Folder("Cache"); } }
        public static string consoleLogPath { get { return ""; } }
        public static string absoluteURL { get { return "file://" + dataPath; } }

        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        public static bool isPlaying { get { return !PlayerLoop.QuitRequested; } }
        public static bool isEditor { get { return false; } }
        public static bool isBatchMode { get { return true; } }
        public static bool isFocused { get; internal set; } = true;
        public static bool isMobilePlatform { get { return platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer; } }
        public static bool isConsolePlatform { get { return platform == RuntimePlatform.PS4 || platform == RuntimePlatform.XboxOne || platform == RuntimePlatform.Switch || platform == RuntimePlatform.PS5; } }
        public static bool isWebPlayer { get { return platform == RuntimePlatform.OSXWebPlayer || platform == RuntimePlatform.WindowsWebPlayer; } }
        public static bool webSecurityEnabled { get { return false; } }
        public static bool genuine { get { return true; } }
        public static bool genuineCheckAvailable { get { return false; } }
        public static string version { get; set; } = "1.0";
        public static string unityVersion { get { return "stand-in"; } }
        public static string productName { get; set; } = "Game";
        public static string companyName { get; set; } = "";
        public static string identifier { get; set; } = "com.game";
        public static string bundleIdentifier { get { return identifier; } }
        public static string cloudProjectId { get { return ""; } }
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }
        public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.Normal;
        public static bool isLoadingLevel { get { return SceneManagement.SceneManager.sLoading > 0; } }
        [Obsolete] public static int loadedLevel { get { return SceneManagement.SceneManager.GetActiveScene().buildIndex; } }
        [Obsolete] public static string loadedLevelName { get { return SceneManagement.SceneManager.GetActiveScene().name; } }
        [Obsolete] public static int levelCount { get { return SceneManagement.SceneManager.sceneCountInBuildSettings; } }

        public static event LogCallback logMessageReceived;
        public static event LogCallback logMessageReceivedThreaded;
        public static event LowMemoryCallback lowMemory;
        public static event Action quitting;
        public static event Action<bool> focusChanged;
        [Obsolete] public static void RegisterLogCallback(LogCallback handler) { logMessageReceived += handler; }
        [Obsolete] public static void RegisterLogCallbackThreaded(LogCallback handler) { logMessageReceivedThreaded += handler; }

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            logMessageReceived?.Invoke(condition, stackTrace, type);
            logMessageReceivedThreaded?.Invoke(condition, stackTrace, type);
        }

        /// <summary>Ends the player loop: OnApplicationQuit runs and PlayerLoop.QuitRequested is set.</summary>
        public static void Quit()
        {
            quitting?.Invoke();
            PlayerLoop.RequestQuit();
        }
        /// <summary>
        /// exitCode is ignored here, unlike Unity, where it becomes the process exit code.
        /// </summary>
        public static void Quit(int exitCode) { Quit(); }

        /// <summary>Opens nothing (no browser here); the address is logged.</summary>
        public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }
        public static void ExternalCall(string functionName, params object[] args) { Debug.Log("Application.ExternalCall: " + functionName); }
        public static void ExternalEval(string script) { Debug.Log("Application.ExternalEval: " + script); }
        public static void CaptureScreenshot(string filename) { ScreenCapture.CaptureScreenshot(filename); }
        /// <summary>
        /// Always true here, whatever the name, unlike Unity, which checks the level.
        /// HasUserAuthorization is always false, and RequestUserAuthorization returns an operation
        /// that has already finished.
        /// </summary>
        public static bool CanStreamedLevelBeLoaded(string levelName) { return true; }
        public static bool HasUserAuthorization(UserAuthorization mode) { return false; }
        public static AsyncOperation RequestUserAuthorization(UserAuthorization mode) { var op = new AsyncOperation(); op.Finish(); return op; }

        [Obsolete] public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }
        [Obsolete] public static void LoadLevel(int index) { SceneManagement.SceneManager.LoadScene(index); }
        [Obsolete] public static void LoadLevelAdditive(string name) { SceneManagement.SceneManager.LoadScene(name, SceneManagement.LoadSceneMode.Additive); }
        [Obsolete] public static AsyncOperation LoadLevelAsync(string name) { return SceneManagement.SceneManager.LoadSceneAsync(name); }
        [Obsolete] public static AsyncOperation LoadLevelAsync(int index) { return SceneManagement.SceneManager.LoadSceneAsync(index); }
        [Obsolete] public static AsyncOperation LoadLevelAdditiveAsync(string name) { return SceneManagement.SceneManager.LoadSceneAsync(name, SceneManagement.LoadSceneMode.Additive); }
        [Obsolete] public static AsyncOperation LoadLevelAdditiveAsync(int index) { return SceneManagement.SceneManager.LoadSceneAsync(index, SceneManagement.LoadSceneMode.Additive); }
    }

    public enum UserAuthorization { WebCam = 1, Microphone = 2 }

    /// <summary>Key/value settings kept in PlayerPrefs.json under Application.persistentDataPath.</summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, JsonElement> sValues;
        private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        private static Dictionary<string, JsonElement> Values
        {
            get
            {
                if (sValues != null) return sValues;
                sValues = new Dictionary<string, JsonElement>();
                if (File.Exists(FilePath))
                {
                    try { sValues = JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath)) ?? sValues; }
                    catch (JsonException e) { Debug.LogWarning("PlayerPrefs file unreadable: " + e.Message); }
                }
                return sValues;
            }
        }
        /// <summary>
        /// Each Set writes the whole file at once in this stub, whereas Unity keeps changes in
        /// memory until Save or quit.
        /// </summary>
        private static void Put(string key, object value) { Values[key] = JsonSerializer.SerializeToElement(value); Save(); }

        public static void SetInt(string key, int value) { Put(key, value); }
        public static void SetFloat(string key, float value) { Put(key, value); }
        public static void SetString(string key, string value) { Put(key, value ?? ""); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            return Values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number && v.TryGetInt32(out int i) ? i : defaultValue;
        }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue)
        {
            return Values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number ? v.GetSingle() : defaultValue;
        }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue)
        {
            return Values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;
        }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
        public static void DeleteAll() { Values.Clear(); Save(); }
        public static void Save()
        {
            lock (typeof(PlayerPrefs))
                File.WriteAllText(FilePath, JsonSerializer.Serialize(Values, new JsonSerializerOptions { WriteIndented = true }));
        }
        /// <summary>Forgets what was read, so the next call reads the file again.</summary>
        internal static void Reload() { sValues = null; }
    }

    public enum FullScreenMode { ExclusiveFullScreen, FullScreenWindow, MaximizedWindow, Windowed }
    public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation, Landscape = LandscapeLeft }

    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
        public int refreshRate { get; set; }
        public override string ToString() { return width + " x " + height + " @ " + refreshRate + "Hz"; }
    }

    public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

    /// <summary>A screen of a set size (1920x1080 unless the host or SetResolution changes it).</summary>
    public static class Screen
    {
        private static int sWidth = 1920, sHeight = 1080;
        public static int width { get { return sWidth; } }
        public static int height { get { return sHeight; } }
        public static float dpi { get; set; } = 96f;
        public static bool fullScreen { get; set; }
        public static FullScreenMode fullScreenMode { get; set; } = FullScreenMode.Windowed;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Landscape;
        public static bool autorotateToPortrait { get; set; }
        public static bool autorotateToPortraitUpsideDown { get; set; }
        public static bool autorotateToLandscapeLeft { get; set; } = true;
        public static bool autorotateToLandscapeRight { get; set; } = true;
        public static Rect safeArea { get { return new Rect(0, 0, sWidth, sHeight); } }
        public static Resolution currentResolution { get { return new Resolution { width = sWidth, height = sHeight, refreshRate = 60 }; } }
        public static Resolution[] resolutions
        {
            get
            {
                // A fixed list of two modes, unlike Unity, which reports the resolutions the
                // display supports.
                return new[] { new Resolution { width = 1280, height = 720, refreshRate = 60 }, new Resolution { width = 1920, height = 1080, refreshRate = 60 } };
            }
        }
        public static bool showCursor { get { return Cursor.visible; } set { Cursor.visible = value; } }
        public static void SetResolution(int w, int h, bool full) { sWidth = w; sHeight = h; fullScreen = full; }
        /// <summary>
        /// preferredRefreshRate is ignored here, and currentResolution always reports 60 Hz.
        /// </summary>
        public static void SetResolution(int w, int h, bool full, int preferredRefreshRate) { SetResolution(w, h, full); }
        public static void SetResolution(int w, int h, FullScreenMode mode) { SetResolution(w, h, mode != FullScreenMode.Windowed); fullScreenMode = mode; }
    }

    public enum DeviceType { Unknown, Handheld, Console, Desktop }
    public enum OperatingSystemFamily { Other, MacOSX, Windows, Linux }

    public static class SystemInfo
    {
        public const string unsupportedIdentifier = "n/a";
        private static string sDeviceId;
        /// <summary>A stable id for this machine, kept in the stand-in's folder.</summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                if (sDeviceId != null) return sDeviceId;
                // A random GUID is saved to a file here, so deleting that file or changing the
                // data folder gives a new id; Unity derives the id from the device.
                var file = Path.Combine(Application.persistentDataPath, "device-id.txt");
                if (File.Exists(file)) sDeviceId = File.ReadAllText(file).Trim();
                if (string.IsNullOrEmpty(sDeviceId)) { sDeviceId = Guid.NewGuid().ToString("N"); File.WriteAllText(file, sDeviceId); }
                return sDeviceId;
            }
        }
        public static string deviceName { get { return Environment.MachineName; } }
        public static string deviceModel { get { return "PC"; } }
        public static DeviceType deviceType { get { return DeviceType.Desktop; } }
        public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
        /// <summary>
        /// Always Linux and always Desktop here, unlike Unity, which reports the host, even though
        /// operatingSystem returns the real host string.
        /// </summary>
        public static OperatingSystemFamily operatingSystemFamily { get { return OperatingSystemFamily.Linux; } }
        public static int processorCount { get { return Environment.ProcessorCount; } }
        public static string processorType { get { return System.Runtime.InteropServices.RuntimeInformation.ProcessArchitecture.ToString(); } }
        public static int processorFrequency { get { return 0; } }
        public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); } }
        /// <summary>
        /// The graphics device values are fixed here; Unity reads them from the actual device.
        /// </summary>
        public static int graphicsMemorySize { get { return 0; } }
        public static string graphicsDeviceName { get { return "null"; } }
        public static string graphicsDeviceVendor { get { return "null"; } }
        public static string graphicsDeviceVersion { get { return "null"; } }
        public static int graphicsDeviceID { get { return 0; } }
        public static int graphicsShaderLevel { get { return 0; } }
        public static bool supportsImageEffects { get { return false; } }
        public static bool supportsRenderTextures { get { return true; } }
        public static bool supportsAccelerometer { get { return false; } }
        public static bool supportsGyroscope { get { return false; } }
        public static bool supportsVibration { get { return false; } }
        public static int maxTextureSize { get { return 8192; } }
        /// <summary>
        /// Both always return true here, unlike Unity, which asks the graphics device.
        /// </summary>
        public static bool SupportsRenderTextureFormat(RenderTextureFormat format) { return true; }
        public static bool SupportsTextureFormat(TextureFormat format) { return true; }
    }

    public enum CursorLockMode { None, Locked, Confined }
    public enum CursorMode { Auto, ForceSoftware }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
        public static CursorLockMode lockState { get; set; }
        internal static Texture2D sTexture;
        /// <summary>
        /// Only the texture is stored here; hotspot and cursorMode are ignored and nothing is
        /// drawn.
        /// </summary>
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) { sTexture = texture; }
    }

    public enum ShadowResolution { Low, Medium, High, VeryHigh }
    public enum ShadowQuality { Disable, HardOnly, All }
    public enum AnisotropicFiltering { Disable, Enable, ForceEnable }

    public static class QualitySettings
    {
        private static int sLevel = 2;
        /// <summary>
        /// Three fixed levels, unlike Unity, which uses the quality levels set up in the project;
        /// the overloads below ignore applyExpensiveChanges.
        /// </summary>
        public static string[] names { get; } = { "Low", "Medium", "High" };
        public static int GetQualityLevel() { return sLevel; }
        public static void SetQualityLevel(int index) { sLevel = Mathf.Clamp(index, 0, names.Length - 1); }
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { SetQualityLevel(index); }
        public static void IncreaseLevel() { SetQualityLevel(sLevel + 1); }
        public static void IncreaseLevel(bool applyExpensiveChanges) { IncreaseLevel(); }
        public static void DecreaseLevel() { SetQualityLevel(sLevel - 1); }
        public static void DecreaseLevel(bool applyExpensiveChanges) { DecreaseLevel(); }
        public static int vSyncCount { get; set; } = 1;
        public static int antiAliasing { get; set; }
        public static ShadowResolution shadowResolution { get; set; } = ShadowResolution.Medium;
        public static ShadowQuality shadows { get; set; } = ShadowQuality.All;
        public static float shadowDistance { get; set; } = 50f;
        public static int masterTextureLimit { get; set; }
        public static float lodBias { get; set; } = 1f;
        public static int pixelLightCount { get; set; } = 4;
        public static AnisotropicFiltering anisotropicFiltering { get; set; }
    }
}
