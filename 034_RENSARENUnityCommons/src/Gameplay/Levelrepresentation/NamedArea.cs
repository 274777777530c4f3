/*
 * Marks a scene object as a named area, its Name picked from the NamedAreas ids, with a Priority
 * exported alongside.
 */
using RENSAREN.UnityCommons.Inspectors;
using static Dalvevio.RENSAREN.ServerClientCommons.Gameworld.GameLogicIDs;
using UnityEngine;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation
{
    public class NamedArea : MonoBehaviour
    {
        [GameLogicIdField(typeof(NamedAreas))]
        public string Name;

        public int Priority;
    }
}
