/*
 * Platform queries: flags for Android, iOS, standalone, console, macOS, Xbox One, PS4 and the
 * editor, plus the current platform as a string.
 */
namespace RENSAREN.UnityCommons {
    public interface IApplicationEnvironment {
        bool IsAndroid { get; }
        bool IsIOS { get; }
        bool IsStandalone { get; }
        bool IsConsole { get; }
        bool IsMacOSX { get; }
        bool IsXBoxOne { get; }
        bool IsPS4 { get; }
        bool IsEditor { get; }

        string CurrentPlatform { get; }
    }
}
