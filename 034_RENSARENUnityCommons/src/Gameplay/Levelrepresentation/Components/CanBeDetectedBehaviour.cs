/*
 * Marks a scene object as detectable: CreateComponent returns a new CanBeDetectedComponent with no
 * values set, so the exported component carries no settings and only its presence on the object is
 * recorded.
 */
using RENSAREN.UnityCommons.Gameplay.Levelrepresentation.InteractiveObjects;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using UnityEngine;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation.Components
{
    [AddComponentMenu("JAN/Interactive Objects/CanBeDetected")]
    [SingleComponentOnly]
    public class CanBeDetectedBehaviour : MonoBehaviour, IAdditionalComponentProvider<CanBeDetectedComponent>
    {
        public IInstantiableComponent CreateComponent()
        {
            return new CanBeDetectedComponent();
        }
    }
}
