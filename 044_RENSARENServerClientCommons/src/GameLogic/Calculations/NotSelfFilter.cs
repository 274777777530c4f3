using Dalvevio.GameLogic.Framework;
using RENSAREN.ServerClientCommons.Interfaces;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.GameLogic.Calculation;
using JsonFx.Json;

namespace RENSAREN.ServerClientCommons.GameLogic.Calculations {
    /// <summary>
    /// Target filter accepting all agents that are not the calculations' source
    /// </summary>
    public class NotSelfFilter : ITargetFilter {
        /// <summary>
        /// Stateless filter; the single shared instance is what deserialization hands back as well.
        /// </summary>
        internal static readonly NotSelfFilter Instance = new NotSelfFilter();
        
        /// <summary>
        /// Factory method only for usage in this class' deserializer routine
        /// </summary>
        /// <returns></returns>
        public static NotSelfFilter CreateForDeserialization() {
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
        public bool IsAffected(IEntitySystem entitySystem, Agent source, Agent target) {
            return source.Id != target.Id;
        }
    }
}
