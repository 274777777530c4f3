/*
 * Finds every entity whose gameplay properties carry the character id stored in the trigger
 * activity context and hands them to the result builder as one result for adding to the party. The
 * id comes from the CharacterId context entry. When that entry is null or empty, no result is
 * added at all.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using FullSerializer;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations
{
    public class AddMercToPartyCalculation : ASourceCalculation
    {
        [fsIgnore]
        public override IEnumerable<string> RequiredContextEntries
        {
            get
            {
                yield return ContextEntries.CharacterId;
            }
        }

        [UsedImplicitly]
        public AddMercToPartyCalculation()
        {
        }

        public override void ApplyTo(ActivityParameters activityContext)
        {
            var triggerActivityContext = activityContext.SourceWorkspace.TriggerActivityContext;
            // Despite the variable's name, the value read from the CharacterId entry is compared
            // against GameplayPropertiesComponent.CharacterId below.
            var spawnPointId = triggerActivityContext.GetString(ContextEntries.CharacterId);

            var entitySystem = activityContext.EntitySystem;
            if (!string.IsNullOrEmpty(spawnPointId))
            {
                // The LINQ query is deferred: it runs each time the result enumerates it, not
                // here. An id that matches no entity still produces a result, holding an empty
                // sequence.
                var recruitableMercs = from entity in entitySystem.GetEntitiesWithComponent<GameplayPropertiesComponent>()
                                       let gameplayProperties = entitySystem.GetComponent<GameplayPropertiesComponent>(entity)
                                       where gameplayProperties.CharacterId == spawnPointId
                                       select entity;

                activityContext.ResultBuilder.AddSourceResult(new AddMercToPartyCalculationResult(recruitableMercs));
            }
        }
    }
}
