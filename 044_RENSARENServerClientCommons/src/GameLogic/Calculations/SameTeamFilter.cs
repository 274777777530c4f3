using Dalvevio.GameLogic.Framework;
using RENSAREN.ServerClientCommons.Interfaces;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.GameLogic.Calculation;
using JsonFx.Json;

namespace RENSAREN.ServerClientCommons.GameLogic.Calculations {
    /// <summary>
    /// Target filter accepting any agents that are on the same team as the source
    /// </summary>
    public class SameTeamFilter : ITargetFilter {
        /// <summary>
        /// Stateless filter; deserialization returns this same shared instance.
        /// </summary>
        internal static readonly SameTeamFilter Instance = new SameTeamFilter();
        
        /// <summary>
        /// Factory method only for usage in this class' deserializer routine
        /// </summary>
        /// <returns></returns>
        public static SameTeamFilter CreateForDeserialization() {
            return Instance;
        }
        
        /// <summary>
        /// Determines whether the specified target is affected.
        /// </summary>
        /// <param name="entitySystem">Entity system.</param>
        /// <param name="source">Source.</param>
        /// <param name="target">Target.</param>
        /// <returns>
        /// 	<c>true</c> if the specified target is affected; otherwise, <c>false</c>.
        /// </returns>
        public bool IsAffected(IEntitySystem entitySystem, Agent source,Agent target) {
            return entitySystem.GetComponent<TeamComponent>(source).TeamID == entitySystem.GetComponent<TeamComponent>(target).TeamID;
        }
    }
}
