using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace RENSAREN.Content.Effects
{
    /// <summary>
    /// Turns all actors except the the source actor to look at the source actor.
    /// </summary>
    public class LookAtSourceEffect : ALookAtEffect
    {
        /// <summary>
        /// Core targets and the source itself are left out, so the source never turns toward
        /// itself.
        /// </summary>
        protected override IEnumerable<Transform> GetTargetTransforms(RENSAREN.UnityCommons.Effects.VisualActivityParameters parameters)
        {
            return parameters.Targets.Where(t => !t.IsCore && t.ID != parameters.Source.ID).Select(t => t.GameObject.transform).ToList();
        }

        protected override Transform GetLookAtTargetTransform(RENSAREN.UnityCommons.Effects.VisualActivityParameters parameters)
        {
            return parameters.Source.GameObject.transform;
        }
    }
}
