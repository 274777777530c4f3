/*
 * Keeps a designer-edited list of daytime states and, on each CreateComponent call, exports them
 * in a new InteractiveDayNightComponent.
 */
using System.Collections.Generic;
using System.Linq;
using RENSAREN.UnityCommons.Gameplay.Levelrepresentation.InteractiveObjects;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using UnityEngine;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation.Components
{
    [AddComponentMenu("JAN/Interactive Objects/Interactive Day Night")]
    [SingleComponentOnly]
    public class InteractiveDayNightBehaviour : MonoBehaviour, IAdditionalComponentProvider<InteractiveDayNightComponent>
    {
        public List<InteractiveDayNightComponent.DaytimeState> States = new();

        public IInstantiableComponent CreateComponent()
        {
            // ToList builds a new list, so later edits to States in the editor do not change the
            // list held by a component that was already returned.
            return new InteractiveDayNightComponent
            {
                States = States.ToList()
            };
        }
    }
}
