/*
 * Holds a dialogue id set in the Unity inspector and copies it into a new IdleBarkComponent on
 * each CreateComponent call. An empty or null id is passed through unchanged.
 */
using RENSAREN.UnityCommons.Gameplay.Levelrepresentation.InteractiveObjects;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using UnityEngine;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation.Components
{
    [AddComponentMenu("JAN/Interactive Objects/IdleBark")]
    [SingleComponentOnly]
    public class IdleBarkBehaviour : MonoBehaviour, IAdditionalComponentProvider<IdleBarkComponent>
    {
        public string DialogueId;

        public IInstantiableComponent CreateComponent()
        {
            IdleBarkComponent definitionComponent = new()
            {
                DialogueId = DialogueId
            };

            return definitionComponent;
        }
    }
}
