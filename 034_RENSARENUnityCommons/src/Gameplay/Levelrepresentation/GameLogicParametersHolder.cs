/*
 * A scene component that lets a designer set game logic parameters in the inspector and expose
 * them through IGameLogicParameters. ExecuteInEditMode makes it run in the editor as well as at
 * runtime.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using RENSAREN.Core.Compatibility.Coverage;
using UnityEngine;


namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation
{
    [AddComponentMenu("ShadowrunOnline/Game Logic Parameters Holder"),
    ExecuteInEditMode]
    [IgnoreForCoverage]
    public class GameLogicParametersHolder : MonoBehaviour, IGameLogicParameters
    {
        public CellCoverType Cover;
        public CellCutCornerType CutCorner;
        public HeightConquerType HeightConquer;
        public CellLoSBlockingType LineOfSight;
        public CellWalkableType Walkability;
        /// <summary>
        /// Concealment is the only field with a non-default start value; the others start at their
        /// enum's zero value.
        /// </summary>
        public CellConcealmentType Concealment = CellConcealmentType.Concealment;

        #region ImplementedInterfaceProperties

        /// <summary>
        /// Explicit interface members return the serialized public fields, so values edited in the
        /// inspector are what interface callers see.
        /// </summary>
        CellCoverType IGameLogicParameters.Cover
        {
            get { return Cover; }
        }

        CellWalkableType IGameLogicParameters.Walkability
        {
            get { return Walkability; }
        }

        CellLoSBlockingType IGameLogicParameters.LineOfSight
        {
            get { return LineOfSight; }
        }

        CellCutCornerType IGameLogicParameters.CutCorner
        {
            get { return CutCorner; }
        }

        CellConcealmentType IGameLogicParameters.Concealment
        {
            get { return Concealment; }
        }

        HeightConquerType IGameLogicParameters.HeightConquer
        {
            get { return HeightConquer; }
        }

        #endregion
    }
}
