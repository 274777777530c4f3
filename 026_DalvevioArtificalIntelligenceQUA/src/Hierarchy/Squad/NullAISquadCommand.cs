/*
 * Null-object squad command: one shared Instance with no area of interest, Idle from construction,
 * whose hooks do nothing, and which equals any NullAISquadCommand.
 */
using Dalvevio.ArtificalIntelligence.QUATAZA.Components;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Squad
{
    public class NullAISquadCommand : AnAISquadCommand
    {
        public static readonly NullAISquadCommand Instance = new NullAISquadCommand();


        /// <summary>
        /// The private constructor keeps Instance the only object. The status is set here because
        /// the empty hooks never change it.
        /// </summary>
        NullAISquadCommand()
            : base(null, 1, AISquadCommandType.Null)
        {
            SetCommandStatus(AISquadCommandStatus.Idle);
        }

        public override ISquadCommandRuntimeData GetRuntimeData()
        {
            return this.CreateRuntimeData<AnAISquadCommandRuntimeData>();
        }

        protected override void OnPrepare(AISquad aiSquad)
        {
            //no code 
        }

        protected override void OnPrepare(IAIAgent agent)
        {
            //no code 
        }

        protected override void OnUpdate(AISquad aiSquad)
        {
            //no code 
        }

        protected override void OnCleanup(AISquad aiSquad)
        {
            //no code 
        }

        public override bool Equals(object obj)
        {
            if (obj is NullAISquadCommand)
            {
                return true;
            }
            return false;
        }
    }
}
