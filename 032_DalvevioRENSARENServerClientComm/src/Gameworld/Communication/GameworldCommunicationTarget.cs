/*
 * Queues gameworld commands in a buffer and executes them only while started: leaving a mission
 * and activating a skill each add a command and then try to drain the buffer. Draining bundles the
 * buffer into a packet, sends each agent command to the controller one by one, then hands the
 * gameworld commands to the processor as one batch. Commands queued before Start are held until
 * Start drains them. Stop only blocks later draining and leaves queued commands in the buffer.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Commands;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;
using System;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Communication
{
    public class GameworldCommunicationTarget : IGameworldCommunicationTarget
    {
        private readonly ICommandBuffer mCommandBuffer;
        private readonly ICommandFactory mCommandFactory;
        private readonly IGameworldCommandProcessor mGameworldCommandProcessor;
        private readonly IGameworldController mGameworldController;
        /// <summary>
        /// Guards against re-entry: a command that queues another command while draining returns
        /// early here, and the HasCommands check at the end of draining picks the new command up.
        /// </summary>
        private bool mIsProcessingCommands;
        private bool mStarted;

        public Action<int> OnActivateSkill { get; set; }

        public GameworldCommunicationTarget(IGameworldController gameworldController, ICommandFactory commandFactory,
            IGameworldCommandProcessor gameworldCommandProcessor, ICommandBuffer commandBuffer)
        {
            mGameworldController = gameworldController;
            mCommandFactory = commandFactory;
            mGameworldCommandProcessor = gameworldCommandProcessor;
            mCommandBuffer = commandBuffer;
        }

        public virtual void Start()
        {
            mStarted = true;
            ProcessCommands();
        }

        public virtual void Stop()
        {
            mStarted = false;
        }

        public virtual int PlayerID
        {
            // Always 1 unless a subclass overrides it.
            get { return 1; }
        }

        public void LeaveMission(int[] participantIds)
        {
            mCommandBuffer.AddCommand(new LeaveMissionCommand(participantIds));
            ProcessCommands();
        }

        public virtual void ActivateActiveSkill(int skillId, ITriggerActivityContext activityContext, int agentId, int targetPositionX, int targetPositionY, Entity targetEntity, Entity executingEntity, int targetAreaId, SeedPackage seedPackage, int expectedCommandCounter)
        {
            mCommandBuffer.AddCommand(mCommandFactory.CreateActivatePositionTargetedActiveSkillCommand(skillId, activityContext, agentId, targetPositionX, targetPositionY, targetEntity, executingEntity, targetAreaId, seedPackage));
            ProcessCommands();
            // Runs after draining, so when started a subscriber sees the skill command already
            // executed. expectedCommandCounter only reaches this callback and is not passed to the
            // command factory.
            OnActivateSkill?.Invoke(expectedCommandCounter);
        }

        private void ProcessCommands()
        {
            if (!mStarted)
            {
                return;
            }

            if (mIsProcessingCommands)
            {
                return;
            }

            mIsProcessingCommands = true;
            CommandPacket commandsToExecute = mCommandBuffer.BundleCommands();
            foreach (ICommand command in commandsToExecute.AgentCommands)
            {
                mGameworldController.Execute(command);
            }

            mGameworldCommandProcessor.Execute(commandsToExecute.GameworldCommands);

            mIsProcessingCommands = false;

            if (mCommandBuffer.HasCommands)
            {
                ProcessCommands();
            }
        }
    }
}
