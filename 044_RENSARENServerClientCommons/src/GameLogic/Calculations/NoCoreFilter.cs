using Dalvevio.GameLogic.Framework;
using JsonFx.Json;
using RENSAREN.ServerClientCommons.Interfaces;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.GameLogic.Calculation;


namespace RENSAREN.ServerClientCommons.GameLogic.Calculations {
    /// <summary>
    /// Target filter accepting any agents that are not cores
    /// </summary>
    public class NoCoreFilter :ITargetFilter {
        /// <summary>
        /// The filter holds no state, so one shared instance serves every caller, including
        /// deserialization.
        /// </summary>
        internal static readonly NoCoreFilter Instance = new NoCoreFilter();
        
        /// <summary>
        /// Factory method only for usage in this class' deserializer routine
        /// </summary>
        /// <returns></returns>
        public static NoCoreFilter CreateForDeserialization() {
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
            return entitySystem.HasComponent<CoreComponent>(target) == false;
        }
    }
}
