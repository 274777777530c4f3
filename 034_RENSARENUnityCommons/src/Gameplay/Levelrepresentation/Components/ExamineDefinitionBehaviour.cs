/*
 * Exposes an identifier and a list of editor trigger activities in the inspector. On each
 * CreateComponent call it copies both into a new ExamineDefinitionComponent for the exported
 * level.
 */
using System.Collections.Generic;
using RENSAREN.UnityCommons.Gameplay.Levelrepresentation.InteractiveObjects;
using RENSAREN.UnityCommons.Gameplay.Levelrepresentation.Export;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using UnityEngine;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation.Components
{
    [AddComponentMenu("JAN/Interactive Objects/Examine Definition")]
    [SingleComponentOnly]
    public class ExamineDefinitionBehaviour : MonoBehaviour, IAdditionalComponentProvider<ExamineDefinitionComponent>
    {
        public string Identifier;
        public List<EditorTriggerActivity> OnExamineTriggerScript = new();

        public IInstantiableComponent CreateComponent()
        {
            // The activity list becomes ActivityRef entries through
            // DefaultLevelFactory.ConvertToActivityRefs, which gives an empty array when the list
            // is null. Identifier is copied unchanged, even when empty.
            ExamineDefinitionComponent examineDefinitionComponent = new()
            {
                Identifier = Identifier,
                OnExamineTriggerScript =
                    Export.DefaultLevelFactory.ConvertToActivityRefs(OnExamineTriggerScript)
            };

            return examineDefinitionComponent;
        }
    }
}
