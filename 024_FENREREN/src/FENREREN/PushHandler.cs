using UnityEngine;

namespace FENREREN
{
    /// <summary>
    /// The component on the bridge object that iOS's native push callbacks are addressed to; they
    /// reach the game through PushNotificationsManager.
    /// </summary>
    public class PushHandler : MonoBehaviour
    {
    }
}
