/*
 * Lets a designer pick a SuspicionType in the inspector and copies it into a new
 * SuspiciousInteractiveObjectComponent on each CreateComponent call. If left unset, the field
 * holds the enum's default value, which is exported like any other choice.
 */
using RENSAREN.UnityCommons.Gameplay.Levelrepresentation.InteractiveObjects;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using UnityEngine;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation.Components
{
    [AddComponentMenu("JAN/Interactive Objects/SuspiciousInteractiveObjectBehavior")]
    [SingleComponentOnly]
    public class SuspiciousInteractiveObjectBehavior : MonoBehaviour,
        IAdditionalComponentProvider<SuspiciousInteractiveObjectComponent>
    {
        public SuspiciousInteractiveObjectComponent.SuspicionType Type;

        public IInstantiableComponent CreateComponent()
        {
            return new SuspiciousInteractiveObjectComponent
            {
                Type = Type
            };
        }
    }
}
