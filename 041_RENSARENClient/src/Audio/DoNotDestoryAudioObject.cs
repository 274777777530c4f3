/*
 * On Awake, marks its own GameObject to survive scene loads.
 */
using UnityEngine;

namespace RENSAREN.Client.Audio
{
    public class DoNotDestoryAudioObject : MonoBehaviour
    {
        private void Awake()
        {
            DontDestroyOnLoad(transform.gameObject);
        }
    }
}
