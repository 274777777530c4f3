/*
 * Component holding a list of skill ids as ints, marked with GameLogicIdField for
 * InteractiveObjectSkills, which starts as an empty list rather than null.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using static Dalvevio.RENSAREN.ServerClientCommons.Gameworld.GameLogicIDs;
using RENSAREN.Core.Compatibility.Coverage;
using RENSAREN.UnityCommons.Inspectors;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation.InteractiveObjects
{
    [UsedImplicitly]
    [IgnoreForCoverage]
    public class InteractiveObjectSkill : UnityEngine.MonoBehaviour
    {
        [GameLogicIdField(typeof(InteractiveObjectSkills))]
        public List<int> Skills = new List<int>();
    }
}
