/*
 * Holds one agent's spawn point in a level and turns it into XML and back. Both methods use the
 * same name constants, with the two grid vectors written and read through GridPositionXml as X and
 * Y children.
 */
using System.Xml.Linq;
using RENSAREN.Core.Compability.Gameplay.Levelrepresentation;

namespace RENSAREN.Core.Compability.Interfaces.Gameplay.Levelrepresentation
{
    /// <summary>
    /// Where an agent of a team enters the level and where it looks. ToXElement writes the
    /// "SpawnPoint" element of the level file and CreateDefinitionFromXElement reads it back.
    /// </summary>
    public class SpawnPointDefinition
    {
        /// <summary>
        /// Shared by writing and reading; renaming one changes the level file format, and files
        /// written under the old name stop loading.
        /// </summary>
        private const string ROOT_ELEMENT_NAME = "SpawnPoint";
        private const string AGENT_ID_ELEMENT_NAME = "AgentId";
        private const string TEAM_ID_ELEMENT_NAME = "TeamId";
        private const string GRID_POSITION_ELEMENT_NAME = "GridPosition";
        private const string VIEW_DIRECTION_ELEMENT_NAME = "ViewDirection";

        public int AgentId { get; set; }

        public int TeamId { get; set; }

        public IntVector2D GridPosition { get; set; }

        public IntVector2D ViewDirection { get; set; }

        public XElement ToXElement()
        {
            // Example: AgentId 3, TeamId 1 and GridPosition (2, 5) give a SpawnPoint with AgentId
            // 3, TeamId 1 and a GridPosition holding X 2 and Y 5, followed by ViewDirection in the
            // same form.
            return new XElement(ROOT_ELEMENT_NAME,
                                new XElement(AGENT_ID_ELEMENT_NAME, AgentId),
                                new XElement(TEAM_ID_ELEMENT_NAME, TeamId),
                                GridPositionXml.ToXElement(GRID_POSITION_ELEMENT_NAME, GridPosition),
                                GridPositionXml.ToXElement(VIEW_DIRECTION_ELEMENT_NAME, ViewDirection));
        }

        /// <summary>
        /// A missing or malformed element throws InvalidStaticDataException.
        /// </summary>
        public static SpawnPointDefinition CreateDefinitionFromXElement(XElement element)
        {
            // The element's own name is not checked; only its four children are read.
            return new SpawnPointDefinition
            {
                AgentId = element.GetElement(AGENT_ID_ELEMENT_NAME).ParseInt(),
                TeamId = element.GetElement(TEAM_ID_ELEMENT_NAME).ParseInt(),
                GridPosition = GridPositionXml.Parse(element.GetElement(GRID_POSITION_ELEMENT_NAME)),
                ViewDirection = GridPositionXml.Parse(element.GetElement(VIEW_DIRECTION_ELEMENT_NAME)),
            };
        }
    }
}
