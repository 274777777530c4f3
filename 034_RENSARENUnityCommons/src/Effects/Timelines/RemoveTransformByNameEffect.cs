/*
 * Destroys the first object under the target whose name contains a given text, then finishes at
 * once; the search includes inactive objects and the target itself.
 */
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using RENSAREN.UnityCommons.Gameplay.Levelrepresentation;
using UnityEngine;

namespace RENSAREN.UnityCommons.Effects.Timelines
{
    public class RemoveTransformByNameEffect : AVisualEffect
    {
        public string TransformName;

        protected override void Execute()
        {
            // A "TransformName" context parameter replaces the inspector value.
            if (VisualEffectParameters.Context.TryGetParameter<string>("TransformName", out string name))
            {
                TransformName = name;
            }

            if (!string.IsNullOrEmpty(TransformName))
            {
                var foundTransform = TargetObjectController.GameObject.transform.GetComponentsInChildren<Transform>(true).FirstOrDefault(t => t.name.Contains(TransformName));
                if (foundTransform != null)
                {
                    // Destroy takes effect only at the end of the frame, so the rename keeps a
                    // name search run before then from finding the same object again.
                    foundTransform.gameObject.name = "ToBeDeleted";
                    Destroy(foundTransform.gameObject);
                }
            }
            
            FinishEffect();
        }
    }
}
