/*
 * Read-only facts about the running application: flags for web, editor, mobile, Android, iOS and
 * standalone, the play state, the platform name, and the data, URL and streamed asset paths.
 */
namespace RENSAREN.Client.Interfaces.ResourceLoading
{
    public interface IApplicationEnvironment
    {
        bool IsWebPlayer { get; }
        bool IsEditor { get; }
        string AbsoluteURL { get; }
        bool IsPlaying { get; }
        string DataPath { get; }
        bool IsMobile { get; }
        bool IsAndroid { get; }
        bool IsIOS { get; }
        bool IsStandalone { get; }
        string StreamedAssetsPath { get; }
        string Platform { get; }
    }
}
