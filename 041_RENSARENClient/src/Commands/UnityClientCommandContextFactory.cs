/*
 * Builds the command context for the client's command processor. All dependencies except the
 * containment object are assigned through properties after construction. Create checks the
 * required ones and passes everything to a new UnityClientCommandContext.
 */
using RENSAREN.Client.Interfaces;
using RENSAREN.Client.Interfaces.APlayLibraries.Containment;
using RENSAREN.Client.Metagameplay;
using RENSAREN.Core.Compability.Interfaces.CommandProcessing;

namespace RENSAREN.Client.Commands
{
    public class UnityClientCommandContextFactory : ICommandContextFactory
    {
        private readonly IAPlayContainment mAPlayContainment;

        public IPresentationLayer PresentationLayer { get; set; }
        public ICommandFinder CommandFinder { get; set; }
        public IMissionHost MissionHost { get; set; }
        /// <summary>
        /// Create does not check this one, so a null value reaches the context as is.
        /// </summary>
        public ScriptedMissionController ChallengeController { get; set; }

        public UnityClientCommandContextFactory(IAPlayContainment aPlayContainment)
        {
            mAPlayContainment = aPlayContainment;
        }

        /// <summary>
        /// Call only after the three checked properties are set; each call returns a new context
        /// bound to the given processor.
        /// </summary>
        public ICommandContext Create(ICommandProcessor commandProcessor)
        {
            if(PresentationLayer == null)
                throw new System.InvalidOperationException("Dependency PresentationLayer must be set, before the command context can be created.");

            if (CommandFinder == null)
                throw new System.InvalidOperationException("Dependency CommandFinder must be set, before the command context can be created.");

            if (MissionHost == null)
                throw new System.InvalidOperationException("Dependency MissionHost must be set, before the command context can be created.");

            return new UnityClientCommandContext(MissionHost, PresentationLayer, commandProcessor, CommandFinder, mAPlayContainment, ChallengeController);
        }
    }
}
