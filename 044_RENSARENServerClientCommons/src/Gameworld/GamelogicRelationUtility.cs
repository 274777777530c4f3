using System.Collections.Generic;
using System.Linq;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;
using RENSAREN.ServerClientCommons.Interfaces.GameLogic;

namespace RENSAREN.ServerClientCommons.Gameworld {
  /// <summary>
  ///   Provides utility methods for mapping <see cref="Agent" />-instances to <see cref="EntitySystem" />-instances.
  /// </summary>
  public static class GamelogicRelationUtility {
    /// <summary>
    ///   Brings given <paramref name="entitySystem" /> and all contained <see cref="Agent" />-instances together.
    /// </summary>
    /// <returns>
    ///   An <see cref="IEnumerable{T}" /> of <see cref="AgentGamelogicRelation" /> ã all <see cref="Agent" />s and
    ///   corresponding <see cref="EntitySystem" />.
    /// </returns>
    public static IEnumerable<AgentGamelogicRelation> GetAll(IEntitySystem entitySystem) {
      // The query is lazy, so agents and bridge components are looked up again on each enumeration
      // and reflect the entity system at that time.
      return entitySystem.GetAllAgents().Select(a => new AgentGamelogicRelation(a,
                                                                                entitySystem.GetComponent<IEntitySystemToGamelogicBridgeComponent>(a)));
    }

    /// <summary>
    ///   Represents a relation between an <see cref="Agent" />-instance and its corresponding <see cref="GameLogicEntity" />
    ///   -instance.
    /// </summary>
    public class AgentGamelogicRelation {
      /// <summary>
      /// Both fields are mutable, so a relation can be repointed after construction.
      /// </summary>
      private Agent mAgent;
      private IEntitySystemToGamelogicBridgeComponent mGameLogicBridge;

      /// <summary>
      ///   Gets/Sets the <see cref="Agent" />.
      /// </summary>
      public Agent Agent {
        get => mAgent;
        set => mAgent = value;
      }

      /// <summary>
      ///   Gets/Sets the <see cref="GameLogicEntity" />.
      /// </summary>
      public IEntitySystemToGamelogicBridgeComponent GameLogicBridge {
        get => mGameLogicBridge;
        set => mGameLogicBridge = value;
      }

      /// <summary>
      ///   Initializes a new instance of the <see cref="AgentGamelogicRelation" />-class.
      /// </summary>
      /// <param name="agent">The <see cref="Agent" />.</param>
      /// <param name="gameLogicBridge">The <see cref="EntitySystem" />.</param>
      public AgentGamelogicRelation(Agent agent, IEntitySystemToGamelogicBridgeComponent gameLogicBridge) {
        // Going through the setters keeps any future setter logic in force for constructor values
        // too.
        Agent = agent;
        GameLogicBridge = gameLogicBridge;
      }
    }
  }
}
