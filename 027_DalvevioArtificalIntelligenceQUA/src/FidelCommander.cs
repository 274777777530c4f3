/*
 * Drives one scripted agent. When an agent is added, the commander stores it, tracks it and orders
 * its squad to defend the area tagged SpecialLocation. A "FidelSwitchedTeam" message sets a flag
 * in the runtime data component. Until that flag is set, each update may trigger a shout-out
 * dialog for the stored agent. OnUpdate reads the status value container cached in
 * InitLoadedOrNewGame and the agent stored by OnAgentAdded, so both must have run first.
 */
using Dalvevio.ArtificalIntelligence.QUATAZA.Commanders.Components;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Commander;
using Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Squad;
using Dalvevio.Core.Compatibility;
using Dalvevio.RENSAREN.ServerClientCommons;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;
using static Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Tags.Tags;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Commanders
{
    #region FidelCommander Class
    public class FidelCommander : AnAIMapCommander
	{
        #region Declarations
        /// <summary>
        /// The switched-team flag lives in this component rather than in a plain field, so OnUpdate
        /// reads it from there each round.
        /// </summary>
        private readonly FidelCommanderRuntimeDataComponent mRuntimeData;
        private const string DIALOG_FIDEL_SHOUTOUT = "02-02_FidelsHideout/Custom/FidelShoutOut";

        private IAIAgent mFidelAgent;
        #endregion Declarations

        #region Constructors
        public FidelCommander(IAITeam aiTeam, IGameworldInstance gameworldInstance, IRandomNumberGenerator randomNumberGenerator) : base(aiTeam, gameworldInstance, randomNumberGenerator)
		{
            mRuntimeData = GetRuntimeData<FidelCommanderRuntimeDataComponent>();

            //Observers
            SubscribeTo("FidelSwitchedTeam", FidelSwitchedTeam);
		}
        #endregion Constructors
    

        #region IAITeamCommander
        public override void InitLoadedOrNewGame()
        {
            base.InitLoadedOrNewGame();

            //Cache commonly used status values
            mGameworldStatusValues = GameworldInstance.EnvironmentEntity.GetComponent<StatusValueContainer>();
        }

        public override void OnCommandAssumed() { }
        #endregion IAITeamCommander

        #region IAITeamCommanderObserver
        public override void OnAgentAdded(IAIAgent aiAgent)
        {
            //Call base class
            base.OnAgentAdded(aiAgent);
            
            // Each added agent replaces the previous reference, so only the most recently added
            // agent is tracked for shout-outs.
            mFidelAgent = aiAgent;
            TrackedEntities.Track(mFidelAgent);
            CommanderExtensions.Defend(aiAgent.AISquad, this.GetAreaOfInterestWithTag(AreaOfInterest.SpecialLocation), null);
        }
        #endregion IAITeamCommanderObserver
    
        #region Specific & Studio Custom Code

        private void FidelSwitchedTeam()
        {
            mRuntimeData.FidelSwitchedTeam = true;
        }

        private void FidelShoutOuts()
        {
            // Raises the dialog activity on the stored agent's entity, using the fixed dialog path
            // constant.
            CommanderExtensions.TriggerDialogActivity(this, mFidelAgent.Entity, DIALOG_FIDEL_SHOUTOUT);
        }
        #endregion Specific & Studio Custom Code

        #region Wrapper Virtual Methods
        protected override void OnUpdate(int currentRound)
        {
            //Get some fresh values
            if (!mRuntimeData.FidelSwitchedTeam)
            {
                // A missing status value yields 0f, which never passes the greater-than-1.0 check
                // below, so no shout-out happens.
                float stabilityPercentage = mGameworldStatusValues.GetByIdOrReturnDefault(524311, 0f);
                
                // An even random number gives roughly a one-in-two chance per round. All three
                // conditions must hold: the coin flip succeeds, the status value exceeds 1.0, and
                // the agent is conscious.
                if (RandomNumberGenerator.GetRandomUnsignedInt() % 2 == 0 && stabilityPercentage > 1.0f && !mFidelAgent.Entity.IsAgentUnconscious())
                {
                    FidelShoutOuts();
                }
            }
        }
        #endregion Wrapper Virtual Methods
    }
	#endregion FidelCommander Class
}
