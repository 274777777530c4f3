/*
 * On Awake, looks up one active GameObject named AudioListener(Clone) and destroys it if one is
 * found.
 */
using UnityEngine;

namespace RENSAREN.Client.Audio
{
    public class DestroyOtherAudioListeners : MonoBehaviour
    {
        private void Awake()
        {
            GameObject temp = GameObject.Find("AudioListener(Clone)");
            if (temp != null)
            {
                Destroy(temp);
            }
        }
    }
}
