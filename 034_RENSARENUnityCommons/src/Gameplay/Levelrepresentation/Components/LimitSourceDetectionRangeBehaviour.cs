/*
 * Exposes an integer Range in the inspector and copies it into a new
 * LimitSourceDetectionRangeComponent on each CreateComponent call. The value is not clamped, so
 * zero or negative ranges reach the component as set.
 */
using RENSAREN.UnityCommons.Gameplay.Levelrepresentation.InteractiveObjects;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using UnityEngine;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation.Components
{
    [AddComponentMenu("JAN/Interactive Objects/Limit Source Detection Range")]
    [SingleComponentOnly]
    public class LimitSourceDetectionRangeBehaviour : MonoBehaviour,
        IAdditionalComponentProvider<LimitSourceDetectionRangeComponent>
    {
        public int Range;

        public IInstantiableComponent CreateComponent()
        {
            return new LimitSourceDetectionRangeComponent
            {
                Range = Range
            };
        }
    }
}
