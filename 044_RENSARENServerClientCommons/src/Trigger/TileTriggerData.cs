/*
 * Serializable record of a status effect id and a grid position, kept as two separate integer
 * coordinates.
 */
using System.Xml.Serialization;
using RENSAREN.Core.Compability.Interfaces.Math;


namespace RENSAREN.ServerClientCommons.Trigger
{
    public class TileTriggerData
    {
        private ulong _statusEffectId;
        private int _positionX;
        private int _positionY;

        public ulong StatusEffectId
        {
            get { return _statusEffectId; }
            set { _statusEffectId = value; }
        }

        public int PositionX
        {
            get { return _positionX; }
            set { _positionX = value; }
        }

        public int PositionY
        {
            get { return _positionY; }
            set { _positionY = value; }
        }

        /// <summary>
        /// XmlSerializer skips this property, so only PositionX and PositionY are written. Each
        /// read builds a new vector, for example (3, 5) from PositionX 3 and PositionY 5.
        /// </summary>
        [XmlIgnore]
        public IntVector2D Position
        {
            get { return new IntVector2D(PositionX, PositionY); }
        }
    }
}
