/*
 * Exposes a dialogue id and a list of editor trigger activities for looking at an object. On each
 * CreateComponent call it builds a new LookatObjectComponent holding the id and the converted
 * activity references.
 */
using System.Collections.Generic;
using RENSAREN.UnityCommons.Gameplay.Levelrepresentation.InteractiveObjects;
using RENSAREN.UnityCommons.Gameplay.Levelrepresentation.Export;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using UnityEngine;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation.Components
{
    [AddComponentMenu("JAN/Interactive Objects/Look At Object")]
    [SingleComponentOnly]
    public class LookAtObjectBehaviour : MonoBehaviour, IAdditionalComponentProvider<LookatObjectComponent>
    {
        public string DialogueId;
        public List<EditorTriggerActivity> OnLookAtTriggerScript = new();

        public IInstantiableComponent CreateComponent()
        {
            // ConvertToActivityRefs returns an empty array for a null list. It throws if one
            // activity has two context entries with the same Id, because ToDictionary rejects
            // duplicate keys.
            LookatObjectComponent definitionComponent = new()
            {
                DialogueId = DialogueId,
                OnLookAtTriggerScript =
                    Export.DefaultLevelFactory.ConvertToActivityRefs(OnLookAtTriggerScript)
            };

            return definitionComponent;
        }
    }
}
