/*
 * A test component that puts the game logic id attribute, always with the Items category, on an
 * int, a string and a bool field.
 */
using static Dalvevio.RENSAREN.ServerClientCommons.Gameworld.GameLogicIDs;
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;

namespace RENSAREN.UnityCommons.Inspectors
{
    [IgnoreForCoverage]
    public class TestGameLogicBehaviour : MonoBehaviour
    {
        [GameLogicIdField(typeof(Items))]
        public int A;

        [GameLogicIdField(typeof(Items))]
        public string D;

        [GameLogicIdField(typeof(Items))]
        public bool Test;
    }
}
