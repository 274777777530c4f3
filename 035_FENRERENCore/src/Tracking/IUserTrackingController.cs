/*
 * Exposes a read-only DeviceProfile to users of the tracking controller.
 */
namespace FENREREN.Core.Tracking
{
    public interface IUserTrackingController
    {
        DeviceProfile DeviceProfile { get; }
    }
}
