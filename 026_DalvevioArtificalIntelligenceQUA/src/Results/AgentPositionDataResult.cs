/*
 * Pairs an entity with its grid position and view direction, both held as integer two-dimensional
 * vectors.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Results
{
    public class AgentPositionDataResult
    {
        public Entity Entity { get; set; }
        public IntVector2D Position { get; set; }
        public IntVector2D ViewDirection { get; set; }
    }
}
