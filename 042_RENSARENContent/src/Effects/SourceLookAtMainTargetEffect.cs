/*
 * Look-at effect where the source is the only transform turned, and the main target's transform is
 * what it turns to face.
 */
using System.Collections.Generic;
using UnityEngine;

namespace RENSAREN.Content.Effects
{
    public class SourceLookAtMainTargetEffect : ALookAtEffect
    {
        protected override IEnumerable<Transform> GetTargetTransforms(RENSAREN.UnityCommons.Effects.VisualActivityParameters parameters)
        {
            return new[] {parameters.Source.GameObject.transform};
        }

        protected override Transform GetLookAtTargetTransform(RENSAREN.UnityCommons.Effects.VisualActivityParameters parameters)
        {
            return parameters.MainTarget.GameObject.transform;
        }
    }
}
