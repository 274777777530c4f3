using System.Xml.Linq;
using RENSAREN.Core.Compability.Gameplay.Levelrepresentation;

namespace RENSAREN.Core.Compability.Interfaces.Gameplay.Levelrepresentation
{
    /// <summary>
    /// Writes and reads a grid vector of the level file as an element with X and Y children, for
    /// the tile effect and spawn point definitions.
    /// </summary>
    internal static class GridPositionXml
    {
        private const string X_ELEMENT_NAME = "X";
        private const string Y_ELEMENT_NAME = "Y";

        public static XElement ToXElement(string elementName, IntVector2D position)
        {
            return new XElement(elementName, new XElement(X_ELEMENT_NAME, position.X), new XElement(Y_ELEMENT_NAME, position.Y));
        }

        public static IntVector2D Parse(XElement element)
        {
            return new IntVector2D(element.GetElement(X_ELEMENT_NAME).ParseInt(), element.GetElement(Y_ELEMENT_NAME).ParseInt());
        }
    }
}
