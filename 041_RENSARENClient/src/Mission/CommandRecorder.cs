/*
 * Keeps an in-memory, append-only log of commands. Each Record call wraps its eight arguments in a
 * RecordedCommand and appends it in call order. GetAllCommands hands back that same list.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Communication;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using RENSAREN.Core.Compatibility.Math;

namespace RENSAREN.Client.Mission
{
    public class CommandRecorder : ICommandRecorder
    {
        /// <summary>
        /// Keeps insertion order, and nothing in this class removes entries.
        /// </summary>
        private readonly List<RecordedCommand> mRecordedCommands = new List<RecordedCommand>();

        public void Record(int activityId, ITriggerActivityContext triggerActivityContext, Entity sourceEntity, IntVector2D targetPosition, Entity targetEntity,
            Entity executingEntity, int targetAreaId, SeedPackage seed)
        {
            mRecordedCommands.Add(new RecordedCommand(activityId, triggerActivityContext, sourceEntity, targetPosition, targetEntity,
                executingEntity, targetAreaId, seed));
        }

        public IEnumerable<RecordedCommand> GetAllCommands()
        {
            // Returns the live list rather than a snapshot. Commands recorded later appear in an
            // enumeration taken earlier, and recording while enumerating makes the List enumerator
            // throw.
            return mRecordedCommands;
        }
    }

    /// <summary>
    /// Holds one Record call's arguments in get-only properties that are set once in the
    /// constructor and never reassigned.
    /// </summary>
    public class RecordedCommand
    {
        public int ActivityId { get; }

        public ITriggerActivityContext TriggerActivityContext { get; }

        public Entity SourceEntity { get; }

        public IntVector2D TargetPosition { get; }

        public Entity TargetEntity { get; }

        public Entity ExecutingEntity { get; }

        public int TargetAreaId { get; }

        public SeedPackage Seed { get; }

        public RecordedCommand(int activityId, ITriggerActivityContext triggerActivityContext, Entity sourceEntity, IntVector2D targetPosition,
            Entity targetEntity, Entity executingEntity, int targetAreaId, SeedPackage seed)
        {
            ActivityId = activityId;
            TriggerActivityContext = triggerActivityContext;
            SourceEntity = sourceEntity;
            TargetPosition = targetPosition;
            TargetEntity = targetEntity;
            ExecutingEntity = executingEntity;
            TargetAreaId = targetAreaId;
            Seed = seed;
        }
    }
}
