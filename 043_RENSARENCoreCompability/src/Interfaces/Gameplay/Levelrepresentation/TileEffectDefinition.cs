using System.Xml.Linq;
using RENSAREN.Core.Compability.Gameplay.Levelrepresentation;

namespace RENSAREN.Core.Compability.Interfaces.Gameplay.Levelrepresentation
{
    /// <summary>
    /// A tile effect placed on one grid cell of a level. ToXElement writes the "TileEffect" element
    /// of the level file and CreateDefinitionFromXElement reads it back.
    /// </summary>
    public class TileEffectDefinition
    {
        private const string ROOT_ELEMENT_NAME = "TileEffect";
        private const string TILE_EFFECT_ID_ELEMENT_NAME = "TileEffectId";
        private const string GRID_POSITION_ELEMENT_NAME = "GridPosition";

        public int TileEffectId { get; set; }

        public IntVector2D GridPosition { get; set; }

        public XElement ToXElement()
        {
            return new XElement(ROOT_ELEMENT_NAME,
                                new XElement(TILE_EFFECT_ID_ELEMENT_NAME, TileEffectId),
                                GridPositionXml.ToXElement(GRID_POSITION_ELEMENT_NAME, GridPosition));
        }

        /// <summary>
        /// A missing or malformed element throws InvalidStaticDataException.
        /// </summary>
        public static TileEffectDefinition CreateDefinitionFromXElement(XElement element)
        {
            return new TileEffectDefinition
            {
                TileEffectId = element.GetElement(TILE_EFFECT_ID_ELEMENT_NAME).ParseInt(),
                GridPosition = GridPositionXml.Parse(element.GetElement(GRID_POSITION_ELEMENT_NAME)),
            };
        }
    }
}
