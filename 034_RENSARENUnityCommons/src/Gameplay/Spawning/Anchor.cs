/*
 * Component that attaches a free-form string Identifier to its GameObject.
 */
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;

namespace RENSAREN.UnityCommons.Gameplay.Spawning
{
    [IgnoreForCoverage]
    public class Anchor : MonoBehaviour
    {
        public string Identifier;
    }
}
