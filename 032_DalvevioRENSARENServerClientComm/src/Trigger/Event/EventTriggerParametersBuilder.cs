/*
 * Builder for event trigger parameters that extends TriggerParametersBuilder. CreateDefault seeds
 * a fresh builder from a gameworld instance and the trigger's source entity. Event parameter
 * contexts receive this type in FillParameters to add source and target.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Trigger.Event
{
    public class EventTriggerParametersBuilder : TriggerParametersBuilder
    {
        /// <summary>
        /// Private, so only code inside this class can build on an existing TriggerParameters
        /// instance.
        /// </summary>
        private EventTriggerParametersBuilder(TriggerParameters parameters)
            : base(parameters)
        {
        }

        public EventTriggerParametersBuilder()
        {
        }

        /// <summary>
        ///     This will create a trigger parameters object with most values beeing set acordingly.
        ///     Nothin else necassary to be set manually.
        /// </summary>
        public static EventTriggerParametersBuilder CreateDefault(IGameworldInstance gameworldInstance, Entity sourceEntity)
        {
            var builder = new EventTriggerParametersBuilder();

            // IntVector2D.Zero is passed first so that a target position is supplied even when the
            // source entity has no position component.
            builder.WithEntitySystem(gameworldInstance.MetaSystemsContext.EntitySystem)
                   .WithGameworldInstance(gameworldInstance)
                   .WithTargetPosition(IntVector2D.Zero)
                   .WithTriggerOwningEntiy(sourceEntity);

            IPositionComponent triggerPosition;
            // When the source has a position component, WithTargetPosition is called again with
            // that component's grid position.
            if (sourceEntity.TryGetComponent(out triggerPosition))
            {
                var triggerPositionVector = triggerPosition.GridPosition;
                builder.WithTargetPosition(triggerPositionVector);
            }

            return builder;
        }
    }
}
