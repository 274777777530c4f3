/*
 * Wraps application-level calls: the data path, screenshots and directory creation.
 */
namespace RENSAREN.UnityCommons.Wrapper
{
    public interface IApplicationWrapper
    {
        string DataPath { get; }

        /// <summary>
        /// superSampling defaults to 1.
        /// </summary>
        void CaptureScreenshot(string filename, int superSampling = 1);

        void CreateDataPathSubdirectory(string subdirectory);

        void EnsureDirectoryExists(string directory);
    }
}
