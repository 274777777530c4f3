using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace RENSAREN.Content.Effects
{
    /// <summary>
    /// Turns all actors except the the main actor to look at the main actor.
    /// </summary>
    public class LookAtMainTargetEffect : ALookAtEffect
    {
        /// <summary>
        /// Core targets and the main target itself are left out, so the main target never turns
        /// toward itself.
        /// </summary>
        protected override IEnumerable<Transform> GetTargetTransforms(RENSAREN.UnityCommons.Effects.VisualActivityParameters parameters)
        {
            // Materialized with ToList so the list is fixed when it is built and does not re-run
            // later.
            return parameters.Targets.Where(t => !t.IsCore && t.ID != parameters.MainTarget.ID).Select(t => t.GameObject.transform).ToList();
        }

        protected override Transform GetLookAtTargetTransform(RENSAREN.UnityCommons.Effects.VisualActivityParameters parameters)
        {
            return parameters.MainTarget.GameObject.transform;
        }
    }
}
