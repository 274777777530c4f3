/*
 * Builds the turn commands that the communication layer queues, and wires each one to the services
 * it needs when it runs. The gameworld is read from the controller once, in the constructor. Each
 * command then takes from it either the locomotion system or the whole gameworld, plus the agent
 * health observer and the forced end turn mission end controller. Skill commands also share the
 * single random number generator passed in here, together with the SeedPackage the caller
 * supplies.
 */
using Dalvevio.Core.Compatibility;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.ServerClientCommons.Gameworld.Commands;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Communication;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.RandomNumbers;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.Turnbased;

namespace RENSAREN.ServerClientCommons.Gameworld
{
    public class CommandFactory : ICommandFactory
    {
        /// <summary>
        /// Captured from the controller at construction, so if the controller later exposes a
        /// different gameworld, commands built here still target this one.
        /// </summary>
        private readonly IGameworldInstance mGameworld;
        private readonly IRandomNumberGenerator mRandomNumberGenerator;

        public CommandFactory(IGameworldController gameworldController, IRandomNumberGenerator randomNumberGenerator)
        {
            mGameworld = gameworldController.Gameworld;
            mRandomNumberGenerator = randomNumberGenerator;
        }

        /// <summary>
        /// The target arrives as two ints and is packed into an IntVector2D before the command is
        /// built.
        /// </summary>
        public ICommand CreateFollowPathCommand(int agentId, int targetPositionX, int targetPositionY)
        {
            return new FollowPathCommand(agentId,
                                         GetGridPosition(targetPositionX, targetPositionY),
                                         mGameworld.LocomotionSystem,
                                         GetAgentHealthObserver(),
                                         mGameworld.ForcedEndTurnMissionEndController);
        }

        public ICommand CreateActivateAgentTargetetedActiveSkillCommand(int skillId, int agentId, int targetId, SeedPackage seedPackage)
        {
            return new ActivateAgentTargetedActiveSkillCommand(
                    skillId,
                    agentId,
                    targetId,
                    mGameworld,
                    mRandomNumberGenerator,
                    seedPackage,
                    GetAgentHealthObserver(),
                    mGameworld.ForcedEndTurnMissionEndController);
        }

        public ICommand CreateActivatePositionTargetedActiveSkillCommand(int skillId, int agentId, int targetPositionX, int targetPositionY, SeedPackage seedPackage)
        {
            return new ActivatePositionTargetedActiveSkillCommand(
                skillId,
                agentId,
                GetGridPosition(targetPositionX, targetPositionY),
                mGameworld,
                mRandomNumberGenerator,
                seedPackage,
                GetAgentHealthObserver(),
                mGameworld.ForcedEndTurnMissionEndController);
        }

        /// <summary>
        /// Unlike the position-targeted variant, the target arrives already as an IntVector2D and
        /// is passed through unchanged.
        /// </summary>
        public ICommand CreateActivateAreaActiveSkillCommand(int skillId, int agentId, IntVector2D targetPosition, SeedPackage seedPackage)
        {
            return new ActivateAreaActiveSkillCommand(
                skillId,
                agentId,
                targetPosition,
                mGameworld,
                mRandomNumberGenerator,
                seedPackage,
                GetAgentHealthObserver(),
                mGameworld.ForcedEndTurnMissionEndController);
        }

        private static IntVector2D GetGridPosition(int positionX, int positionY)
        {
            return new IntVector2D(positionX, positionY);
        }

        /// <summary>
        /// Looked up on each call rather than cached, so every new command gets whatever
        /// IAgentHealthObserver the gameworld holds at that moment.
        /// </summary>
        private IAgentHealthObserver GetAgentHealthObserver()
        {
            return mGameworld.SingleComponent<IAgentHealthObserver>();
        }
    }
}
