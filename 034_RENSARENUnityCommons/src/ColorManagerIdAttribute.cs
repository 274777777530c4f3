/*
 * Adds nothing to PropertyAttribute; it only marks a serialized field so other code can recognise
 * it.
 */
namespace RENSAREN.UnityCommons
{
    using UnityEngine;

    public class ColorManagerIdAttribute : PropertyAttribute
    {
    }
}
