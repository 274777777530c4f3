/*
 * A Unity component with only an empty constructor and no behaviour of its own.
 */
using UnityEngine;

namespace RENSAREN.UnityCommons.SkinViewer
{
    public class SkinViewer : MonoBehaviour
    {
        public SkinViewer()
        {
        }
    }
}
