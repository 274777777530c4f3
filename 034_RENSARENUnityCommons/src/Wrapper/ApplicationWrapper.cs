/*
 * Routes the data path, screenshots and directory creation through a swappable static
 * IApplicationWrapper. The static methods forward to Instance, which creates the Unity-backed
 * wrapper when none is set. The explicit interface members make the actual Unity and file-system
 * calls.
 */
namespace RENSAREN.UnityCommons.Wrapper
{
    using System.IO;
    using global::RENSAREN.Core.Compatibility.Coverage;
    using UnityEngine;

    [IgnoreForCoverage]
    public class ApplicationWrapper : IApplicationWrapper
    {
        private static IApplicationWrapper sInstance;

        public static IApplicationWrapper Instance
        {
            get
            {
                // Created on first read; setting null makes the next read build a new default.
                return sInstance ?? (sInstance = CreateDefaultApplicationWrapper());
            }
            set
            {
                sInstance = value;
            }
        }

        public static string DataPath
        {
            get
            {
                // Reads through Instance, so a replacement wrapper's path is returned, not
                // necessarily Application.dataPath.
                return Instance.DataPath;
            }
        }

        string IApplicationWrapper.DataPath
        {
            get
            {
                return Application.dataPath;
            }
        }

        void IApplicationWrapper.CaptureScreenshot(string filename, int superSampling)
        {
            ScreenCapture.CaptureScreenshot(filename, superSampling);
        }

        void IApplicationWrapper.CreateDataPathSubdirectory(string subdirectory)
        {
            // Uses the static DataPath, which is the current Instance's path, even when this
            // object is not Instance.
            string directory = Path.Combine(DataPath, subdirectory);
            ((IApplicationWrapper)this).EnsureDirectoryExists(directory);
        }

        void IApplicationWrapper.EnsureDirectoryExists(string directory)
        {
            // Directory.CreateDirectory also creates any missing parent folders.
            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }
        }

        private static IApplicationWrapper CreateDefaultApplicationWrapper()
        {
            return new ApplicationWrapper();
        }

        public static void CaptureScreenshot(string filename)
        {
            // Always at supersampling factor 1, meaning the screen's own resolution.
            Instance.CaptureScreenshot(filename, 1);
        }

        public static void CreateDataPathSubdirectory(string subdirectory)
        {
            Instance.CreateDataPathSubdirectory(subdirectory);
        }
    }
}
