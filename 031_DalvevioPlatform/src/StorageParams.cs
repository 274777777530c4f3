/*
 * Describes a save target; the file storage here reads only Path and CustomExtension.
 */
namespace Dalvevio.Platform
{
    public struct StorageParams
    {
        public string Path;
        public string CustomExtension;
        public string Title;
        public string NewTitle;
        public string SubTitle;
        public string Detail;
        public string IconPath;
    }
}
