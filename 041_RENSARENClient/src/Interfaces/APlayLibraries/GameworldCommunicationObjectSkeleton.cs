/*
 * Acts as an abstract base that takes incoming gameworld calls through its onIntern methods and
 * hands each call to exactly one receiver. That receiver is the instance event if it has
 * subscribers, otherwise the static event, which also gets the object, otherwise the abstract on
 * method a subclass must implement. Outgoing calls and the entity id are forwarded to an
 * implementation object kept in a private field. The constructor picks that object, from the
 * initializer if one exists or from the factory otherwise, and hands itself to it as its handler.
 * Dispatch and forwarding are therefore ready as soon as the base constructor has run.
 */
using TormeTo;
using PrilaVik.Generated.Intern.Client;
namespace RENSAREN.Client.Interfaces.APlayLibraries {
    /// <summary>
    /// A concrete subclass supplies the thirteen on methods. The onIntern methods and the
    /// forwarding members are fixed here and cannot be overridden, except APlayEntityId, which is
    /// virtual.
    /// </summary>
    public abstract class GameworldCommunicationObjectSkeleton : IGameworldCommunicationObjectSkeleton, IGameworldCommunicationObjectImpl, IGameworldCommunicationObjectEvents, __IGameworldCommunicationObjectAPEvents {
        /// <summary>
        /// Per-instance events, one for each incoming call. If any of them has a subscriber, its
        /// call goes only to those subscribers, and the static event and the abstract method for
        /// that call are skipped.
        /// </summary>
        public event Delegates.void_ StopEventHandler;
        public event Delegates.void_int32_int32_int32 FollowPathEventHandler;
        public event Delegates.void_int32_int32_int32_SeedPackage ActivateAgentTargetedActiveSkillEventHandler;
        public event Delegates.void_int32_int32_int32_int32_SeedPackage ActivatePositionTargetedActiveSkillEventHandler;
        public event Delegates.void_int32_int32_int32_int32_SeedPackage ActivateAreaActiveSkillEventHandler;
        public event Delegates.void_uint64_int32_int32_int32_uint64 SpawnAgentEventHandler;
        public event Delegates.void_uint64 LeaveMissionEventHandler;
        public event Delegates.void_uint64 SurrenderMissionEventHandler;
        public event Delegates.void_uint64 SkipTutorialMissionEventHandler;
        public event Delegates.void_boolean_uint64 EndTurnEventHandler;
        public event Delegates.void_uint64 PlayerTryingToReconnectEventHandler;
        public event Delegates.void_uint64 PlayerReconnectedEventHandler;
        public event Delegates.void_uint64_float32 SendTurnTimeEventHandler;
        /// <summary>
        /// Static events shared by every instance of every subclass. They are consulted only when
        /// the matching instance event is null, and they receive the calling object as their last
        /// argument, so one handler can tell the instances apart.
        /// </summary>
        public static event Delegates.void_IGameworldCommunicationObject StaticStopEventHandler;
        public static event Delegates.void_int32_int32_int32_IGameworldCommunicationObject StaticFollowPathEventHandler;
        public static event Delegates.void_int32_int32_int32_SeedPackage_IGameworldCommunicationObject StaticActivateAgentTargetedActiveSkillEventHandler;
        public static event Delegates.void_int32_int32_int32_int32_SeedPackage_IGameworldCommunicationObject StaticActivatePositionTargetedActiveSkillEventHandler;
        public static event Delegates.void_int32_int32_int32_int32_SeedPackage_IGameworldCommunicationObject StaticActivateAreaActiveSkillEventHandler;
        public static event Delegates.void_uint64_int32_int32_int32_uint64_IGameworldCommunicationObject StaticSpawnAgentEventHandler;
        public static event Delegates.void_uint64_IGameworldCommunicationObject StaticLeaveMissionEventHandler;
        public static event Delegates.void_uint64_IGameworldCommunicationObject StaticSurrenderMissionEventHandler;
        public static event Delegates.void_uint64_IGameworldCommunicationObject StaticSkipTutorialMissionEventHandler;
        public static event Delegates.void_boolean_uint64_IGameworldCommunicationObject StaticEndTurnEventHandler;
        public static event Delegates.void_uint64_IGameworldCommunicationObject StaticPlayerTryingToReconnectEventHandler;
        public static event Delegates.void_uint64_IGameworldCommunicationObject StaticPlayerReconnectedEventHandler;
        public static event Delegates.void_uint64_float32_IGameworldCommunicationObject StaticSendTurnTimeEventHandler;
        /// <summary>
        /// Holds the implementation that all outgoing members forward to. If it is null,
        /// APlayEntityId, RequiresInit and SendTurnTime throw NullReferenceException when called.
        /// </summary>
        private __IGameworldCommunicationObjectAPImpl implGameworldCommunicationObject;
        /// <summary>
        /// Abstract fallbacks, run only when neither the instance event nor the static event for
        /// the same call has a subscriber.
        /// </summary>
        public abstract void onStop();
        public abstract void onFollowPath(int agentId__,
        int targetPositionX__,
        int targetPositionY__);
        public abstract void onActivateAgentTargetedActiveSkill(int skillId__,
        int agentId__,
        int targetAgentId__,
        SeedPackage seeds__);
        public abstract void onActivatePositionTargetedActiveSkill(int skillId__,
        int agentId__,
        int targetPositionX__,
        int targetPositionY__,
        SeedPackage seeds__);
        public abstract void onActivateAreaActiveSkill(int skillId__,
        int agentId__,
        int targetPositionX__,
        int targetPositionY__,
        SeedPackage seeds__);
        public abstract void onSpawnAgent(ulong playerID__,
        int templateID__,
        int targetPositionX__,
        int targetPositionY__,
        ulong skinID__);
        public abstract void onLeaveMission(ulong participantId__);
        public abstract void onSurrenderMission(ulong participantId__);
        public abstract void onSkipTutorialMission(ulong participantId__);
        public abstract void onEndTurn(bool forcedByTurnTimer__,
        ulong playerId__);
        public abstract void onPlayerTryingToReconnect(ulong participantId__);
        public abstract void onPlayerReconnected(ulong participantId__);
        public abstract void onSendTurnTime(ulong playerId__,
        float timeLeft__);
        /// <summary>
        /// Reads the id from the implementation each time rather than caching it, so it reflects
        /// whichever object was set last.
        /// </summary>
        public virtual ulong APlayEntityId {
        get {
         return implGameworldCommunicationObject.APlayEntityId;
        }
        }
        /// <summary>
        /// Checks in a fixed order: instance event, then static event, then onStop. With one
        /// instance subscriber and one static subscriber, only the instance subscriber runs. With
        /// none of either, onStop runs.
        /// </summary>
        public void onInternStop() {
            if (StopEventHandler != null) {
                StopEventHandler();
            } else if (StaticStopEventHandler != null) {
                // The cast to IGameworldCommunicationObject passes this object to the static
                // handler. The static delegate's last parameter has that type.
                StaticStopEventHandler((IGameworldCommunicationObject)this);
            } else {
            onStop();
            }
        }
        /// <summary>
        /// Applies the same three-way order as onInternStop. The agent id and target coordinates
        /// reach whichever receiver is chosen unchanged.
        /// </summary>
        public void onInternFollowPath(int agentId__,int targetPositionX__,int targetPositionY__) {
            if (FollowPathEventHandler != null) {
                FollowPathEventHandler(agentId__,targetPositionX__,targetPositionY__);
            } else if (StaticFollowPathEventHandler != null) {
                StaticFollowPathEventHandler(agentId__,targetPositionX__,targetPositionY__, (IGameworldCommunicationObject)this);
            } else {
            onFollowPath(agentId__,targetPositionX__,targetPositionY__);
            }
        }
        /// <summary>
        /// Turns the incoming __SeedPackage into a new SeedPackage by copying Seed0 to Seed3 in
        /// order. Each branch builds its own package, so only one is created per call. A null
        /// seeds__ throws NullReferenceException before any receiver runs.
        /// </summary>
        public void onInternActivateAgentTargetedActiveSkill(int skillId__,int agentId__,int targetAgentId__,__SeedPackage seeds__) {
            if (ActivateAgentTargetedActiveSkillEventHandler != null) {
                ActivateAgentTargetedActiveSkillEventHandler(skillId__,agentId__,targetAgentId__, new SeedPackage(seeds__.Seed0 ,seeds__.Seed1 ,seeds__.Seed2 ,seeds__.Seed3 ));
            } else if (StaticActivateAgentTargetedActiveSkillEventHandler != null) {
                StaticActivateAgentTargetedActiveSkillEventHandler(skillId__,agentId__,targetAgentId__, new SeedPackage(seeds__.Seed0 ,seeds__.Seed1 ,seeds__.Seed2 ,seeds__.Seed3 ), (IGameworldCommunicationObject)this);
            } else {
            onActivateAgentTargetedActiveSkill(skillId__,agentId__,targetAgentId__, new SeedPackage(seeds__.Seed0 ,seeds__.Seed1 ,seeds__.Seed2 ,seeds__.Seed3 ));
            }
        }
        /// <summary>
        /// Works like the agent-targeted variant, except that the target is a position:
        /// targetPositionX__ and targetPositionY__ take the place of targetAgentId__. The same four
        /// seeds are copied into a fresh SeedPackage.
        /// </summary>
        public void onInternActivatePositionTargetedActiveSkill(int skillId__,int agentId__,int targetPositionX__,int targetPositionY__,__SeedPackage seeds__) {
            if (ActivatePositionTargetedActiveSkillEventHandler != null) {
                ActivatePositionTargetedActiveSkillEventHandler(skillId__,agentId__,targetPositionX__,targetPositionY__, new SeedPackage(seeds__.Seed0 ,seeds__.Seed1 ,seeds__.Seed2 ,seeds__.Seed3 ));
            } else if (StaticActivatePositionTargetedActiveSkillEventHandler != null) {
                StaticActivatePositionTargetedActiveSkillEventHandler(skillId__,agentId__,targetPositionX__,targetPositionY__, new SeedPackage(seeds__.Seed0 ,seeds__.Seed1 ,seeds__.Seed2 ,seeds__.Seed3 ), (IGameworldCommunicationObject)this);
            } else {
            onActivatePositionTargetedActiveSkill(skillId__,agentId__,targetPositionX__,targetPositionY__, new SeedPackage(seeds__.Seed0 ,seeds__.Seed1 ,seeds__.Seed2 ,seeds__.Seed3 ));
            }
        }
        /// <summary>
        /// Takes the same arguments and copies the seeds the same way as the position-targeted
        /// variant. It differs only in which event or abstract method it reaches.
        /// </summary>
        public void onInternActivateAreaActiveSkill(int skillId__,int agentId__,int targetPositionX__,int targetPositionY__,__SeedPackage seeds__) {
            if (ActivateAreaActiveSkillEventHandler != null) {
                ActivateAreaActiveSkillEventHandler(skillId__,agentId__,targetPositionX__,targetPositionY__, new SeedPackage(seeds__.Seed0 ,seeds__.Seed1 ,seeds__.Seed2 ,seeds__.Seed3 ));
            } else if (StaticActivateAreaActiveSkillEventHandler != null) {
                StaticActivateAreaActiveSkillEventHandler(skillId__,agentId__,targetPositionX__,targetPositionY__, new SeedPackage(seeds__.Seed0 ,seeds__.Seed1 ,seeds__.Seed2 ,seeds__.Seed3 ), (IGameworldCommunicationObject)this);
            } else {
            onActivateAreaActiveSkill(skillId__,agentId__,targetPositionX__,targetPositionY__, new SeedPackage(seeds__.Seed0 ,seeds__.Seed1 ,seeds__.Seed2 ,seeds__.Seed3 ));
            }
        }
        /// <summary>
        /// Passes the player id, template id, target position and skin id through in the same order
        /// to whichever receiver is chosen. Only the static handler gets the extra object argument.
        /// </summary>
        public void onInternSpawnAgent(ulong playerID__,int templateID__,int targetPositionX__,int targetPositionY__,ulong skinID__) {
            if (SpawnAgentEventHandler != null) {
                SpawnAgentEventHandler(playerID__,templateID__,targetPositionX__,targetPositionY__,skinID__);
            } else if (StaticSpawnAgentEventHandler != null) {
                StaticSpawnAgentEventHandler(playerID__,templateID__,targetPositionX__,targetPositionY__,skinID__, (IGameworldCommunicationObject)this);
            } else {
            onSpawnAgent(playerID__,templateID__,targetPositionX__,targetPositionY__,skinID__);
            }
        }
        /// <summary>
        /// Applies the same routing to the single participant id. The surrender, skip-tutorial and
        /// reconnect methods below follow this pattern with their own events.
        /// </summary>
        public void onInternLeaveMission(ulong participantId__) {
            if (LeaveMissionEventHandler != null) {
                LeaveMissionEventHandler(participantId__);
            } else if (StaticLeaveMissionEventHandler != null) {
                StaticLeaveMissionEventHandler(participantId__, (IGameworldCommunicationObject)this);
            } else {
            onLeaveMission(participantId__);
            }
        }
        public void onInternSurrenderMission(ulong participantId__) {
            if (SurrenderMissionEventHandler != null) {
                SurrenderMissionEventHandler(participantId__);
            } else if (StaticSurrenderMissionEventHandler != null) {
                StaticSurrenderMissionEventHandler(participantId__, (IGameworldCommunicationObject)this);
            } else {
            onSurrenderMission(participantId__);
            }
        }
        public void onInternSkipTutorialMission(ulong participantId__) {
            if (SkipTutorialMissionEventHandler != null) {
                SkipTutorialMissionEventHandler(participantId__);
            } else if (StaticSkipTutorialMissionEventHandler != null) {
                StaticSkipTutorialMissionEventHandler(participantId__, (IGameworldCommunicationObject)this);
            } else {
            onSkipTutorialMission(participantId__);
            }
        }
        /// <summary>
        /// forcedByTurnTimer__ comes first and the player id second, matching the parameter order
        /// of the void_boolean_uint64 delegate.
        /// </summary>
        public void onInternEndTurn(bool forcedByTurnTimer__,ulong playerId__) {
            if (EndTurnEventHandler != null) {
                EndTurnEventHandler(forcedByTurnTimer__,playerId__);
            } else if (StaticEndTurnEventHandler != null) {
                StaticEndTurnEventHandler(forcedByTurnTimer__,playerId__, (IGameworldCommunicationObject)this);
            } else {
            onEndTurn(forcedByTurnTimer__,playerId__);
            }
        }
        public void onInternPlayerTryingToReconnect(ulong participantId__) {
            if (PlayerTryingToReconnectEventHandler != null) {
                PlayerTryingToReconnectEventHandler(participantId__);
            } else if (StaticPlayerTryingToReconnectEventHandler != null) {
                StaticPlayerTryingToReconnectEventHandler(participantId__, (IGameworldCommunicationObject)this);
            } else {
            onPlayerTryingToReconnect(participantId__);
            }
        }
        public void onInternPlayerReconnected(ulong participantId__) {
            if (PlayerReconnectedEventHandler != null) {
                PlayerReconnectedEventHandler(participantId__);
            } else if (StaticPlayerReconnectedEventHandler != null) {
                StaticPlayerReconnectedEventHandler(participantId__, (IGameworldCommunicationObject)this);
            } else {
            onPlayerReconnected(participantId__);
            }
        }
        /// <summary>
        /// Handles the incoming turn-time call. The outgoing SendTurnTime below is a separate path
        /// that does not pass through here.
        /// </summary>
        public void onInternSendTurnTime(ulong playerId__,float timeLeft__) {
            if (SendTurnTimeEventHandler != null) {
                SendTurnTimeEventHandler(playerId__,timeLeft__);
            } else if (StaticSendTurnTimeEventHandler != null) {
                StaticSendTurnTimeEventHandler(playerId__,timeLeft__, (IGameworldCommunicationObject)this);
            } else {
            onSendTurnTime(playerId__,timeLeft__);
            }
        }
        /// <summary>
        /// Forwards the question to the implementation. No state of this object is consulted.
        /// </summary>
        public bool RequiresInit() {
            return implGameworldCommunicationObject.RequiresInit();
        }
        /// <summary>
        /// Sends the turn time through the implementation instead of dispatching locally. Local
        /// subscribers and onSendTurnTime are not invoked here by this object.
        /// </summary>
        public void SendTurnTime(ulong playerId__,float timeLeft__) {
            implGameworldCommunicationObject.SendTurnTime(playerId__,timeLeft__);
        }
        /// <summary>
        /// Returns the same object that the outgoing members forward to. The constructor uses it to
        /// register this instance as the handler.
        /// </summary>
        public __IGameworldCommunicationObjectAPImpl getGameworldCommunicationObjectObject() {
            return implGameworldCommunicationObject;
        }
        /// <summary>
        /// Only replaces the field. An object swapped in here is not given this instance as its
        /// GameworldCommunicationObjectHandler unless the caller does that separately.
        /// </summary>
        public void setGameworldCommunicationObjectObject(__IGameworldCommunicationObjectAPImpl impl) {
            implGameworldCommunicationObject = impl;
        }
        /// <summary>
        /// Runs before any subclass constructor body. The implementation is chosen and this object
        /// is registered as its handler before subclass code can call outgoing members.
        /// </summary>
        public GameworldCommunicationObjectSkeleton() {
            // When an initializer is present, it must itself be an
            // __IGameworldCommunicationObjectAPImpl, or the cast throws InvalidCastException.
            // GetInitializer is called twice, once for the test and once for the assignment.
            if (TormeTo.APlayInitializer.GetInitializer() != null) {
                setGameworldCommunicationObjectObject((__IGameworldCommunicationObjectAPImpl)TormeTo.APlayInitializer.GetInitializer());
            } else {
                // Without an initializer, the factory creates the implementation. The handler
                // assignment after the branch then casts it to __GameworldCommunicationObject, so
                // whichever object was set must also be of that type.
                setGameworldCommunicationObjectObject(APlayObjectFactory.CreateGameworldCommunicationObjectImpl());
            }

            ((__GameworldCommunicationObject)getGameworldCommunicationObjectObject()).GameworldCommunicationObjectHandler = this;
        }
    }
}
