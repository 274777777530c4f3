/*
 * Holds the outcome of one sight check: the viewer and target, the grid links traced between them,
 * and any side step used. IsSatisfied is worked out lazily on first read and cached, walking the
 * links in order through two virtual checks that subclasses override. Null links always mean not
 * satisfied, and an empty list means satisfied.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map
{
    public class LineOfSightResult : ILineOfSightResult
    {
        #region public Static Fields

        /// <summary>
        /// Invalid and OutOfRange have the same content but are separate instances, so callers can
        /// tell them apart by reference. Both have null links and are never satisfied.
        /// </summary>
        public static readonly LineOfSightResult Invalid = new LineOfSightResult(
            LosEntity.InvalidEntity, LosEntity.InvalidEntity,
            null, null);

        /// <summary>
        /// An empty link list makes this shared result always satisfied.
        /// </summary>
        public static readonly LineOfSightResult Valid = new LineOfSightResult(
            LosEntity.InvalidEntity, LosEntity.InvalidEntity,
            new List<IRuntimeGridLink>(), null);

        public static readonly LineOfSightResult OutOfRange = new LineOfSightResult(
            LosEntity.InvalidEntity, LosEntity.InvalidEntity,
            null, null);

        #endregion



        #region protected Fields

        protected LosEntity mEndEntity;
        /// <summary>
        /// Null until IsSatisfied is first read; after that it holds the cached answer.
        /// </summary>
        protected bool? mIsSatisfied;


        protected SideStepResult mSideStep;
        protected LosEntity mStartEntity;

        #endregion

        public bool IsLeftSide
        {
            get { return mSideStep != null && mSideStep.IsLeftSide; }
        }

        public bool IsRightSide
        {
            get { return mSideStep != null && !mSideStep.IsLeftSide; }
        }

        public bool IsSideStep
        {
            get { return mSideStep != null; }
        }



        #region public Constructors

        /// <summary>
        /// Leaves Links null, so a result built this way is unsatisfied until Links is set.
        /// </summary>
        public LineOfSightResult()
        {
        }

        public LineOfSightResult(LosEntity startEntity, LosEntity endEntity, List<IRuntimeGridLink> links,
            SideStepResult sideStep)
        {
            mStartEntity = startEntity;
            mEndEntity = endEntity;
            Links = links;
            mSideStep = sideStep;
        }

        #endregion



        #region public Properties

        /// <summary>
        /// Only meaningful when IsSideStep is true, because it reads mSideStep without a null
        /// check.
        /// </summary>
        public DirectionType SideStepWallDirection
        {
            get { return mSideStep.WallDirection; }
        }

        public List<IRuntimeGridLink> Links { get; set; }
        
        /// <summary>
        /// Offset from the original cell to the side-step cell. Example: original (4,7) and side
        /// step (5,7) give (1,0). Without a side step it is (0,0).
        /// </summary>
        public IntVector2D SideStepDirection
        {
            get
            {
                if (mSideStep == null)
                {
                    return new IntVector2D(0, 0);
                }

                return mSideStep.Position - mSideStep.OriginalPosition;
            }
        }

        #endregion


        public virtual LineOfSightResultHeight.DebugInfo CreateDebugWorldLinks(ref List<LosWorldPosition> positions)
        {
            return null;
        }


        #region public Methods

        /// <summary>
        /// Yields the start position first and then, for side-step results, the side-step position.
        /// </summary>
        public IEnumerable<IntVector2D> SourcePositions
        {
            get
            {
                yield return mStartEntity.Position;
                if (mSideStep != null)
                {
                    yield return mSideStep.Position;
                }
            }
        }

        public IntVector2D TargetPosition
        {
            get { return mEndEntity.Position; }
        }

        /// <summary>
        /// Each link is checked in order, first IsLinkSatisfied and then IsCellHeightSatisfied for
        /// its index, stopping at the first failure. The height subclass depends on that order and
        /// on the cache, because its link check records data the cell check reads and cannot record
        /// the same link twice.
        /// </summary>
        public bool IsSatisfied
        {
            get
            {
                if (mIsSatisfied != null)
                {
                    return mIsSatisfied.Value;
                }

                if (Links != null)
                {
                    mIsSatisfied = true;

                    for (var i = 0; i < Links.Count; i++)
                    {
                        if (!IsLinkSatisfied(Links[i]))
                        {
                            mIsSatisfied = false;
                            break;
                        }

                        if (!IsCellHeightSatisfied(i))
                        {
                            mIsSatisfied = false;
                            break;
                        }
                    }
                }
                else
                {
                    mIsSatisfied = false;
                }

                return mIsSatisfied.Value;
            }
        }

        #endregion

        public bool IsLeftSideStep
        {
            get { return IsSideStep && IsLeftSide; }
        }

        public bool IsRightSideStep
        {
            get { return IsSideStep && !IsLeftSide; }
        }

        virtual protected bool IsLinkSatisfied(IRuntimeGridLink link)
        {
            // In this flat model a link passes only when it has no line-of-sight height entries at
            // all.
            return link.LineOfSightHeightData.IsEmpty();
        }

        /// <summary>
        /// The base class has no cell height model, so every cell passes.
        /// </summary>
        virtual protected bool IsCellHeightSatisfied(int i)
        {
            return true;
        }
    }
}
