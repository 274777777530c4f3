/*
 * Builds skill-activation agent commands bound to the gameworld and the random number generator
 * given at construction. Each command is wrapped in a tracing decorator when tracing is enabled.
 * The gameworld is read from the controller once, in the constructor, and every command created
 * later gets that same instance.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Communication;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Commands
{
    public class CommandFactory : ICommandFactory
    {
        /// <summary>
        /// Fixed at construction, so a factory traces either every command it creates or none of
        /// them.
        /// </summary>
        private readonly bool mEnableCommandTracing;
        private readonly IGameworldInstance mGameworld;
        private readonly IRandomNumberGenerator mRandomNumberGenerator;

        public CommandFactory(IGameworldController gameworldController, bool enableCommandTracing, IRandomNumberGenerator randomNumberGenerator)
        {
            mGameworld = gameworldController.Gameworld;
            mEnableCommandTracing = enableCommandTracing;
            mRandomNumberGenerator = randomNumberGenerator;
        }

        /// <summary>
        /// The separate x and y target coordinates are packed into an IntVector2D before the
        /// command is built. The seed package goes through unchanged, so the command gets the
        /// caller's seeds rather than fresh ones from the generator.
        /// </summary>
        public ICommand CreateActivatePositionTargetedActiveSkillCommand(int skillId, ITriggerActivityContext activityContext, int agentId, int targetPositionX, int targetPositionY, Entity targetEntity, Entity executingEntity, int targetAreaId, SeedPackage seedPackage)
        {
            return Decorate(new ActivateSkillCommand(skillId, activityContext, agentId, GetGridPosition(targetPositionX, targetPositionY), targetEntity, executingEntity, targetAreaId, mGameworld, mRandomNumberGenerator, seedPackage));
        }

        /// <summary>
        /// Returns either the bare command or a TracingCommandDecorator wrapping it. Callers get an
        /// ICommand either way, so they never see which one it is.
        /// </summary>
        private ICommand Decorate(AnAgentCommand innerCommand)
        {
            if (mEnableCommandTracing)
                return new TracingCommandDecorator(innerCommand);

            return innerCommand;
        }

        private static IntVector2D GetGridPosition(int positionX, int positionY)
        {
            return new IntVector2D(positionX, positionY);
        }
    }
}
