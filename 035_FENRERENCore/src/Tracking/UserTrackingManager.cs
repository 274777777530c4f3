namespace FENREREN.Core.Tracking
{
    /// <summary>
    /// Sends a user's profile to the tracking server on the SDK's object, and keeps the client id
    /// that the server gave this device.
    /// </summary>
    public class UserTrackingManager
    {
        private static UserTrackingManager sInstance;
        private readonly TrackingController mTrackingController = new TrackingController();

        public static UserTrackingManager Instance
        {
            get { return sInstance ?? (sInstance = new UserTrackingManager()); }
        }

        public string skie_client_id;

        public void Track(UserProfile profile)
        {
            FENRERENMain.Instance.StartCoroutine(mTrackingController.Track(profile, null));
        }
    }
}
