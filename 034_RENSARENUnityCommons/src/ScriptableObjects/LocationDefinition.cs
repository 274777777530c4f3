/*
 * Empty asset type, created from the Create menu, that sector nodes reference as their location.
 */
using UnityEngine;
using RENSAREN.Core.Compatibility.Coverage;

namespace RENSAREN.UnityCommons.ScriptableObjects
{
    [CreateAssetMenu(menuName = "JAN/Worldmap/Location")]
    [IgnoreForCoverage]
    public class LocationDefinition : ScriptableObject
    {
    }
}
