/*
 * Gives callers named access to the shared filter instances, so a filter is chosen by meaning
 * rather than by constructing a filter class.
 */
using RENSAREN.ServerClientCommons.Interfaces.GameLogic.Calculation;

namespace RENSAREN.ServerClientCommons.GameLogic.Calculations {
    public static class TargetFilter {
        
        public static ITargetFilter Any {
            get {
                return AllFilter.Instance;
            }
        }
        
        /// <summary>
        /// Enemies maps to the different-team filter and Allies to the same-team filter, which
        /// compares the TeamID of the source's and the target's TeamComponent.
        /// </summary>
        public static ITargetFilter Enemies {
            get {
                return DifferentTeamFilter.Instance;
            }
        }
        
        public static ITargetFilter Allies {
            get {
                return SameTeamFilter.Instance;
            }
        }
        
        public static ITargetFilter NotSelf {
            get {
                return NotSelfFilter.Instance;
            }
        }
        
        public static ITargetFilter NoCore {
            get {
                return NoCoreFilter.Instance;
            }
        }
    }
}
