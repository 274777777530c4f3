/*
 * Holds an agent's id, its owning player's id and its template id; the constructor sets all three
 * and nothing in the class changes them afterward.
 */
using System.Xml.Serialization;
using Dalvevio.GameLogic;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld
{
    public class Agent
    {
        public int Id { get; private set; }
        public ulong PlayerID { get; private set; }
        public int AgentTemplateId { get; private set; }

        public Agent(int id, ulong playerID, int agentTemplateId)
        {
            Id = id;
            PlayerID = playerID;
            AgentTemplateId = agentTemplateId;

        }
    }
}
