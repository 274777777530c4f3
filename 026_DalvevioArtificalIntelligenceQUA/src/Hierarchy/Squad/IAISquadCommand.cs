using Dalvevio.ArtificalIntelligence.QUATAZA.Components;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Reasoning;
using System.Runtime.CompilerServices;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Squad
{
    /// <summary>
    /// Command status values for squad commands.
    /// </summary>
    public enum AISquadCommandStatus
    {
        /// <summary>
        /// Invalid command.
        /// </summary>
        INVALID = 0,

        /// <summary>
        /// Squad is idling at the current position.
        /// </summary>
        Idle = 1,

        /// <summary>
        /// Squad is moving into position (area of interest)
        /// </summary>
        Moving = 2,

        /// <summary>
        /// Squad moved into position, and members are picking their spots.
        /// </summary>
        TakingPositions = 3,

        /// <summary>
        /// Squad has moved into position, and individual members are executing slightly modified commands, like guarding specific doors.
        /// </summary>
        Executing = 4
    }

    /// <summary>
    /// IAI Squad command types.
    /// </summary>
    public enum AISquadCommandType
    {
        /// <summary>
        /// Invalid command type
        /// </summary>
        INVALID = 0,

        /// <summary>
        /// Do nothing
        /// </summary>
        Null = 1,

        /// <summary>
        /// Defend
        /// </summary>
        Defend = 2,

        /// <summary>
        /// Attack
        /// </summary>
        Attack = 3,

        /// <summary>
        /// Pacify
        /// </summary>
        Pacify = 4,

        /// <summary>
        /// Guard
        /// </summary>
        Guard = 5,

        /// <summary>
        /// Force patrol
        /// </summary>
		ForcePatrol = 6
    }

    /// <summary>
    /// An IAI Squad command.
    /// </summary>
    public interface IAISquadCommand
    {
        /// <summary>
        /// Current status
        /// </summary>
        AISquadCommandStatus CommandStatus { get; }

        /// <summary>
        /// Squad command type
        /// </summary>
        AISquadCommandType CommandType { get; }

        /// <summary>
        /// The area of interest
        /// </summary>
        AreaOfInterestWrapper AreaOfInterest { get; }

        /// <summary>
        /// Initiative
        /// </summary>
        int Initiative { get; }

        /// <summary>
        /// Prepare the command
        /// </summary>
        /// <param name="aiSquad">The squad this command will be executed on</param>
        void Prepare(AISquad aiSquad);

        /// <summary>
        /// Update the command
        /// </summary>
        /// <param name="aiSquad">The squad this command will be executed on</param>
        void Update(AISquad aiSquad);

        /// <summary>
        /// Cleanup the command
        /// </summary>
        /// <param name="aiSquad">The squad this command will be executed on</param>        
        void Cleanup(AISquad aiSquad);

        /// <summary>
        /// Gets the runtime data.
        /// </summary>
        /// <returns></returns>
        ISquadCommandRuntimeData GetRuntimeData();

        /// <summary>
        /// Adds the agent to the runtime data.
        /// </summary>
        /// <param name="agent">The agent.</param>
        void AgentAdded(IAIAgent agent);

        /// <summary>
        /// Removes the agent from the runtime data.
        /// </summary>
        /// <param name="agent">The agent.</param>
        void AgentRemoved(IAIAgent agent);
    }
}
