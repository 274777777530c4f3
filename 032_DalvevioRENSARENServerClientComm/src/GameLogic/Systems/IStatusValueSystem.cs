/*
 * Changes an entity's status values, each addressed by an integer id, and returns every change as
 * a StatusValueModification. It can apply a delta, set the modified or unmodified value, set the
 * value to its maximum, or set a minimum. Modifiers are attached and detached in batches, each
 * batch giving a sequence of modifications. A trigger condition on status values is evaluated to a
 * bool.
 */
using System.Collections.Generic;

using Dalvevio.Events;

using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems
{
    public interface IStatusValueSystem : IEventSystemInterest
    {
        StatusValueModification ApplyDelta(Entity entity, int id, float delta);
        StatusValueModification SetModifiedValue(Entity entity, int id, float value);
        StatusValueModification SetUnmodifiedValue(Entity entity, int id, float value);
        StatusValueModification SetToMaximum(Entity entity, int id);
        StatusValueModification SetMinValue(Entity entity, int id, float value);
        IEnumerable<StatusValueModification> Attach(Entity entity, IEnumerable<StatusValueModifier> modifiers);
        IEnumerable<StatusValueModification> Detach(Entity entity, IEnumerable<StatusValueModifier> modifiers);
        bool Evaluate(StatusValueTriggerCondition condition);
    }
}
