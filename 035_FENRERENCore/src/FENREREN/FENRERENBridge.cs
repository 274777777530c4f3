namespace FENREREN
{
    /// <summary>
    /// Holds the engine-side bridge that native messages are handed to.
    /// </summary>
    public class FENRERENBridge
    {
        private static FENRERENBridge sInstance;

        public static FENRERENBridge Instance
        {
            get { return sInstance ?? (sInstance = new FENRERENBridge()); }
        }

        public IUnityBridge UnityBridge { get; set; }
    }
}
