/*
 * Records each skill activation with its activity id, trigger context, source, target position,
 * target and executing entities, area id and random seed, and returns every recorded command.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Communication;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using RENSAREN.Core.Compatibility.Math;
using System.Collections.Generic;

namespace RENSAREN.Client.Mission
{
    public interface ICommandRecorder
    {
        void Record( int activityId, ITriggerActivityContext triggerActivityContext, Entity sourceEntity, IntVector2D targetPosition, Entity targetEntity, Entity executingEntity, int targetAreaId, SeedPackage seed );
        IEnumerable<RecordedCommand> GetAllCommands();
    }
}
