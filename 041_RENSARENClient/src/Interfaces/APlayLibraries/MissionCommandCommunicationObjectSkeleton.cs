namespace RENSAREN.Client.Interfaces.APlayLibraries
{
  using PrilaVik.Generated.Intern.Client;
  using TormeTo;
  
  /// <summary>
  ///  Skeleton class which handles all the internal handling,  e.g. conversion from internal types to exported ones and 
  ///  handling of serverside controller objects. Needs to be inherited from, to implement the IMissionCommandCommunicationObject
  ///  functionality.
  /// </summary>
  public abstract class MissionCommandCommunicationObjectSkeleton : IMissionCommandCommunicationObjectSkeleton, IMissionCommandCommunicationObjectImpl, IMissionCommandCommunicationObjectEvents,__IMissionCommandCommunicationObjectAPEvents
  {
    /// <summary>
    /// Binds an impl, either the registered initializer or a new factory object, and then registers
    /// this object as its handler; that order is required because the handler line reads the impl
    /// back.
    /// </summary>
    public  MissionCommandCommunicationObjectSkeleton()
    {
      if (APlayInitializer.GetInitializer() != null)
      {
        setMissionCommandCommunicationObjectObject((__IMissionCommandCommunicationObjectAPImpl)APlayInitializer.GetInitializer());
      }
      else
      {
        setMissionCommandCommunicationObjectObject(APlayObjectFactory.CreateMissionCommandCommunicationObjectImpl());
      }
      ((__MissionCommandCommunicationObject)getMissionCommandCommunicationObjectObject()).MissionCommandCommunicationObjectHandler = this; 
    }
    
    /// <summary>
    ///  Gets the APlayEntityId
    /// </summary>
    public virtual System.UInt64 APlayEntityId
    {
      get
      {
        return implMissionCommandCommunicationObject.APlayEntityId;
      }
    }
    
    #region internal MissionCommandCommunicationObject functions
    /// <summary>
    ///  Dummyfunction
    /// </summary>
    public bool RequiresInit ()
    {
      return implMissionCommandCommunicationObject.RequiresInit();
    }
    /// <summary>
    ///   Tells the server that a client is ready for the mission to start. When all clients are ready the server will call StartMissionForClients()
    /// </summary>
    public void MissionReady (IGameClientConnection gameClient__)
    {
      // The connection goes to the internal object as its internal events interface. When every
      // client is ready, the server calls StartMissionForClients.
      implMissionCommandCommunicationObject.MissionReady(gameClient__);
    }
    /// <summary>
    ///   Tells the server that a client wants to leave the mission. This will usually result in that the mission is aborted and the client is dropped.
    /// </summary>
    public void LeaveMission (IGameClientConnection gameClient__)
    {
      implMissionCommandCommunicationObject.LeaveMission(gameClient__);
    }
    /// <summary>
    ///   Tells the server that the client wants to surrender.
    /// </summary>
    public void SurrenderMission (IGameClientConnection gameClient__)
    {
      implMissionCommandCommunicationObject.SurrenderMission(gameClient__);
    }
    /// <summary>
    ///   Tells the server that the client wants to skip the tutorial mission.
    /// </summary>
    public void SkipTutorialMission (IGameClientConnection gameClient__)
    {
      implMissionCommandCommunicationObject.SkipTutorialMission(gameClient__);
    }
    /// <summary>
    ///   Move agent to the given position.
    /// </summary>
    public void FollowPath (IGameClientConnection gameClient__, System.Int32 agentId__, System.Int32 targetPositionX__, System.Int32 targetPositionY__, System.Int32 turnTimeUsed__)
    {
      // Target coordinates and the turn time used are forwarded unchanged as 32-bit integers; no
      // range check happens on the client side.
      implMissionCommandCommunicationObject.FollowPath(gameClient__, agentId__, targetPositionX__, targetPositionY__, turnTimeUsed__);
    }
    /// <summary>
    ///   Activate skill with agent as target.
    /// </summary>
    public void ActivateAgentTargetedActiveSkill (IGameClientConnection gameClient__, System.Int32 skillId__, System.Int32 agentId__, System.Int32 targetAgentId__, System.Int32 turnTimeUsed__)
    {
      // agentId is the acting agent and targetAgentId is the agent the skill is aimed at.
      implMissionCommandCommunicationObject.ActivateAgentTargetedActiveSkill(gameClient__, skillId__, agentId__, targetAgentId__, turnTimeUsed__);
    }
    /// <summary>
    ///   Activate skill with position as target.
    /// </summary>
    public void ActivatePositionTargetedActiveSkill (IGameClientConnection gameClient__, System.Int32 skillId__, System.Int32 agentId__, System.Int32 targetPositionX__, System.Int32 targetPositionY__, System.Int32 turnTimeUsed__)
    {
      implMissionCommandCommunicationObject.ActivatePositionTargetedActiveSkill(gameClient__, skillId__, agentId__, targetPositionX__, targetPositionY__, turnTimeUsed__);
    }
    /// <summary>
    ///   Activate area skill
    /// </summary>
    public void ActivateAreaActiveSkill (IGameClientConnection gameClient__, System.Int32 skillId__, System.Int32 agentId__, System.Int32 targetPositionX__, System.Int32 targetPositionY__, System.Int32 turnTimeUsed__)
    {
      implMissionCommandCommunicationObject.ActivateAreaActiveSkill(gameClient__, skillId__, agentId__, targetPositionX__, targetPositionY__, turnTimeUsed__);
    }
    /// <summary>
    ///   Spawns a new agent by using spawning ability.
    /// </summary>
    public void SpawnAgent (IGameClientConnection gameClient__, System.Int32 templateID__, System.Int32 targetPositionX__, System.Int32 targetPositionY__, System.Int32 turnTimeUsed__, System.UInt64 skinID__)
    {
      // templateID selects the agent to spawn; skinID is a separate 64-bit value passed through as
      // is.
      implMissionCommandCommunicationObject.SpawnAgent(gameClient__, templateID__, targetPositionX__, targetPositionY__, turnTimeUsed__, skinID__);
    }
    /// <summary>
    ///   Skips the turn.
    /// </summary>
    public void EndTurn (IGameClientConnection gameClient__, System.Boolean forcedByTurnTimer__, System.Int32 turnTimeUsed__)
    {
      // forcedByTurnTimer distinguishes an ending caused by the timer from a voluntary end turn.
      implMissionCommandCommunicationObject.EndTurn(gameClient__, forcedByTurnTimer__, turnTimeUsed__);
    }
    /// <summary>
    ///  Internal function to get internal object of Skeleton object.
    /// </summary>
    public PrilaVik.Generated.Intern.Client.__IMissionCommandCommunicationObjectAPImpl getMissionCommandCommunicationObjectObject()
    {
      return this.implMissionCommandCommunicationObject;
    }
    /// <summary>
    ///  Internal function to set internal object of skeleton object.
    /// </summary>
    public void setMissionCommandCommunicationObjectObject(PrilaVik.Generated.Intern.Client.__IMissionCommandCommunicationObjectAPImpl  impl)
    {
      // Setting a new impl does not register this object as its handler.
      this.implMissionCommandCommunicationObject = impl;
    }
    #endregion
    #region eventhandling
    private PrilaVik.Generated.Intern.Client.__IMissionCommandCommunicationObjectAPImpl implMissionCommandCommunicationObject;
    #endregion
  }
}
