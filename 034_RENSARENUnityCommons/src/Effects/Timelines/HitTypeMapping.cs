/*
 * Static table mapping three integer keys to indices 0 to 2; other keys are absent.
 */
using System.Collections.Generic;

namespace RENSAREN.UnityCommons.Effects.Timelines {
    public static class HitTypeMapping {
        public static Dictionary<int, int> HitTypeMappings = new Dictionary<int, int> {
            {2621442, 0},
            {2621441, 1},
            {2621443, 2},
        };
    }
}
