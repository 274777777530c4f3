/*
 * Builds ICommand objects from ids and coordinates, for following a path or activating a skill at
 * an agent, a position or an area. Skill commands take a SeedPackage; the area form takes an
 * IntVector2D, the position form separate x and y.
 */
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Communication;
using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld
{
    public interface ICommandFactory
    {
        ICommand CreateFollowPathCommand(int agentId, int targetPositionX, int targetPositionY);

        ICommand CreateActivateAgentTargetetedActiveSkillCommand(int skillId, int agentId, int targetId, SeedPackage seedPackage);

        ICommand CreateActivatePositionTargetedActiveSkillCommand(int skillId, int agentId, int targetPositionX, int targetPositionY, SeedPackage seedPackage);

        ICommand CreateActivateAreaActiveSkillCommand(int skillId, int agentId, IntVector2D targetPosition, SeedPackage seedPackage);
    }
}
