/*
 * An immutable implementation of the game logic parameters, with every value fixed at
 * construction; CellViewModel uses one instance as its shared default for cells and links.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;

namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation
{
    public class GameLogicParameters : IGameLogicParameters
    {
        #region ImplementedInterfaceProperties

        /// <summary>
        /// The private setters are used only by the constructor, so an instance never changes and
        /// can be shared.
        /// </summary>
        public CellCoverType Cover { get; private set; }
        public CellWalkableType Walkability { get; private set; }
        public CellLoSBlockingType LineOfSight { get; private set; }
        public CellCutCornerType CutCorner { get; private set; }
        public CellConcealmentType Concealment { get; private set; }
        public HeightConquerType HeightConquer { get; private set; }

        #endregion
        
        public GameLogicParameters(CellCoverType cover, CellWalkableType walkability, CellLoSBlockingType lineOfSight, CellCutCornerType cutCorner, CellConcealmentType concealment, HeightConquerType heightConquer)
        {
            Cover = cover;
            Walkability = walkability;
            LineOfSight = lineOfSight;
            CutCorner = cutCorner;
            Concealment = concealment;
            HeightConquer = heightConquer;
        }
    }
}
