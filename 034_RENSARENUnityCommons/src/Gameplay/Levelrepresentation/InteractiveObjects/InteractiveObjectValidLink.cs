/*
 * Empty marker component; it holds no data and defines no behaviour.
 */
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation.InteractiveObjects
{
    public class InteractiveObjectValidLink : MonoBehaviour
    {
    }
}
