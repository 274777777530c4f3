/*
 * Decides what cover an entity has on its grid cell and which peek moves it may use. EvaluateCover
 * takes the cell's straight links that block at head height for the entity. It sums their
 * direction vectors, counts them, and picks a case from that sum and count. Side steps from the
 * injected ISideStepEvaluator, matched by wall direction, decide the left and right peeks, and
 * PeekData holds the resulting flags with value equality.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Cover
{
	public class PeekData : System.IEquatable<PeekData>
	{
		public bool CanPeekBack;
		public bool CanPeekLeft;
		public bool CanPeekRight;
		public bool PeekInFront;
		public bool Equals(PeekData other)
		{
			return other != null && this.PeekInFront == other.PeekInFront && this.CanPeekBack == other.CanPeekBack && this.CanPeekLeft == other.CanPeekLeft && this.CanPeekRight == other.CanPeekRight;
		}
		public override bool Equals(object obj)
		{
			PeekData peekData = obj as PeekData;
			if (peekData != null)
			{
				return this.Equals(peekData);
			}
			// For an argument that is not a PeekData this falls back to object reference equality,
			// so it returns false.
			return base.Equals(obj);
		}
		public override int GetHashCode()
		{
			// Multiplying by 397 between each XOR makes the hash depend on which flag is set, not
			// only on how many are set.
			return ((((this.PeekInFront.GetHashCode() * 397) ^ this.CanPeekLeft.GetHashCode()) * 397) ^ this.CanPeekRight.GetHashCode()) * 397 ^ this.CanPeekBack.GetHashCode();
		}
		public override string ToString()
		{
			return string.Format("{0}(peekInFront: {1}, canPeekBack: {2}, canPeekLeft: {3}, canPeekRight: {4})", new object[]
			{
				"PeekData",
				this.PeekInFront,
				this.CanPeekBack,
				this.CanPeekLeft,
				this.CanPeekRight
			});
		}
	}
	public class CoverEvaluator : ICoverEvaluator
	{
		private readonly IRuntimeGrid mRuntimeGrid;
		private readonly ISideStepEvaluator mSideStepEvaluator;

		public CoverEvaluator(IRuntimeGrid runtimeGrid, ISideStepEvaluator sideStepEvaluator)
		{
			this.mRuntimeGrid = runtimeGrid;
			this.mSideStepEvaluator = sideStepEvaluator;
		}

		/// <summary>
		/// Returns an empty CoverType when the entity has no position component. When it is off the
		/// grid, cannot side-step, or its walls match none of the cases below, only the view
		/// direction is set.
		/// </summary>
		public ICoverType EvaluateCover(Entity entity)
		{
			if (!entity.TryGetComponent(out IPositionComponent mover))
			{
				return new CoverType();
			}

			IntVector2D entityGridPosition = mover.GridPosition;
			if (!mRuntimeGrid.IsPositionOnGrid(entityGridPosition) || !entity.HasComponent<SideSteppingComponent>())
			{
				return new CoverType { ViewDirection = mover.ViewDirection };
			}

			EntityHeight entityHeight = entity.GetEntityHeightAtRoot();
			IntVector2D coverDirection = IntVector2D.Zero;
			int blockingWallCount = 0;
			IRuntimeGridCell cell = mRuntimeGrid[entityGridPosition];
			List<IRuntimeGridLink> coverLinks = new List<IRuntimeGridLink>();
			// Each blocking straight link adds its unit vector to coverDirection. For example,
			// walls at (1,0) and (0,1) give (1,1) with a count of 2, while walls at (1,0) and
			// (-1,0) cancel to zero.
			foreach (IRuntimeGridLink link in cell.Links.All)
			{
				if (link.Direction.IsStraight() && LineOfSightEvaluatorHeight.IsBlockingHead(cell, link, entityHeight))
				{
					coverDirection += link.Direction.ToVector();
					coverLinks.Add(link);
					blockingWallCount++;
				}
			}

			IEnumerable<SideStepResult> sideSteps = this.mSideStepEvaluator.GetSideSteps(entity);
			if (coverDirection != IntVector2D.Zero)
			{
				// With distinct straight directions, a sum with both components non-zero comes
				// from two adjacent walls forming a corner. For (1,1) the signs match, so right is
				// (0,1) and left is (1,0); for (1,-1) they differ, so right is (1,0) and left is
				// (0,-1).
				if (coverDirection.X != 0 && coverDirection.Y != 0)
				{
					bool haveSameSign = coverDirection.X + coverDirection.Y != 0;
					IntVector2D rightVector = haveSameSign ? new IntVector2D(0, coverDirection.Y) : new IntVector2D(coverDirection.X, 0);
					IEnumerable<SideStepResult> rightSideSteps = from s in sideSteps
					                                             where s.WallDirection.ToVector() == rightVector
					                                             select s;
					IntVector2D leftVector = haveSameSign ? new IntVector2D(coverDirection.X, 0) : new IntVector2D(0, coverDirection.Y);
					IEnumerable<SideStepResult> leftSideSteps = from s in sideSteps
					                                            where s.WallDirection.ToVector() == leftVector
					                                            select s;
					return new CoverType
					{
						ViewDirection = mover.ViewDirection,
						Cover = FullCover.Instance,
						AllowedPeeks =
						{
							CanPeekRight = rightSideSteps.Any<SideStepResult>(),
							CanPeekLeft = leftSideSteps.Any<SideStepResult>(),
							PeekInFront = true
						}
					};
				}
				// One wall: side steps along that wall decide the peeks, crossed over. A step with
				// IsLeftSide enables CanPeekRight, a step without it enables CanPeekLeft, and
				// PeekInFront stays false.
				if (blockingWallCount == 1)
				{
					IEnumerable<SideStepResult> wallSideSteps = from s in sideSteps
					                                            where s.WallDirection.ToVector() == coverDirection
					                                            select s;
					return new CoverType
					{
						ViewDirection = mover.ViewDirection,
						Cover = FullCover.Instance,
						AllowedPeeks =
						{
							CanPeekLeft = wallSideSteps.Any((SideStepResult s) => !s.IsLeftSide),
							CanPeekRight = wallSideSteps.Any((SideStepResult s) => s.IsLeftSide)
						}
					};
				}
				// Three walls: the two opposite walls cancel, so coverDirection is the middle
				// wall's vector. Right peeks are matched against its LeftPerpendicular and left
				// peeks against its RightPerpendicular.
				if (blockingWallCount == 3)
				{
					IntVector2D rightVector = coverDirection.LeftPerpendicular();
					IEnumerable<SideStepResult> rightSideSteps = from s in sideSteps
					                                             where s.WallDirection.ToVector() == rightVector
					                                             select s;
					IntVector2D leftVector = coverDirection.RightPerpendicular();
					IEnumerable<SideStepResult> leftSideSteps = from s in sideSteps
					                                            where s.WallDirection.ToVector() == leftVector
					                                            select s;
					return new CoverType
					{
						ViewDirection = mover.ViewDirection,
						Cover = FullCover.Instance,
						AllowedPeeks =
						{
							PeekInFront = true,
							CanPeekRight = rightSideSteps.Any<SideStepResult>(),
							CanPeekLeft = leftSideSteps.Any<SideStepResult>()
						}
					};
				}
			}
			else
			{
				// No blocking wall means no cover, and only the back peek is allowed.
				if (blockingWallCount == 0)
				{
					return new CoverType
					{
						AllowedPeeks =
						{
							CanPeekBack = true
						},
						ViewDirection = mover.ViewDirection
					};
				}
				// Two opposite walls, as in a corridor. Side steps are grouped by wall direction
				// in order of first appearance, and only the first two groups are used. The
				// orientation with more usable steps wins, and a tie goes to the first. For
				// example, a left step on the first wall and none on the second scores 1 against
				// 0, so direction is the first wall's RightPerpendicular.
				if (blockingWallCount == 2)
				{
					IGrouping<DirectionType, SideStepResult>[] groups = (from e in sideSteps
					                                                     group e by e.WallDirection).ToArray<IGrouping<DirectionType, SideStepResult>>();
					IGrouping<DirectionType, SideStepResult> first = groups.ElementAtOrDefault(0);
					IGrouping<DirectionType, SideStepResult> second = groups.ElementAtOrDefault(1);
					bool peekLeftFirst = first != null && first.Any((SideStepResult s) => s.IsLeftSide);
					bool peekRightSecond = second != null && second.Any((SideStepResult s) => !s.IsLeftSide);
					int firstOrientationPeeks = (peekLeftFirst ? 1 : 0) + (peekRightSecond ? 1 : 0);
					bool peekRightFirst = first != null && first.Any((SideStepResult s) => !s.IsLeftSide);
					bool peekLeftSecond = second != null && second.Any((SideStepResult s) => s.IsLeftSide);
					int secondOrientationPeeks = (peekRightFirst ? 1 : 0) + (peekLeftSecond ? 1 : 0);
					
					IntVector2D direction;
					bool peekLeft, peekRight;
					
					if (firstOrientationPeeks >= secondOrientationPeeks)
					{
						if (peekLeftFirst)
						{
							direction = first.Key.ToVector().RightPerpendicular();
						}
						else if (peekRightSecond)
						{
							direction = second.Key.ToVector().LeftPerpendicular();
						}
						else
						{
							// With no usable side step, the direction comes from the first
							// blocking link. coverLinks holds two entries here, because blockingWallCount is 2.
							direction = coverLinks[0].Direction.LeftPerpendicular().ToVector();
						}

						// The flags are crossed here as well: a left-side step on the first wall
						// enables the right peek.
						peekRight = peekLeftFirst;
						peekLeft = peekRightSecond;
					}
					else
					{
						if (peekRightFirst)
						{
							direction = first.Key.ToVector().LeftPerpendicular();
						}
						else if (peekLeftSecond)
						{
							direction = second.Key.ToVector().RightPerpendicular();
						}
						else
						{
							direction = coverLinks[0].Direction.LeftPerpendicular().ToVector();
						}

						peekRight = peekLeftSecond;
						peekLeft = peekRightFirst;
					}

					// Unlike the other cases, the mover's view direction is replaced by
					// -direction, and both back and front peeks are allowed.
					return new CoverType
					{
						Cover = FullCover.Instance,
						ViewDirection = -direction,
						AllowedPeeks =
						{
							CanPeekBack = true,
							CanPeekLeft = peekLeft,
							CanPeekRight = peekRight,
							PeekInFront = true
						}
					};
				}
				// Four blocking sides give full cover with only the front peek.
				if (blockingWallCount == 4)
				{
					return new CoverType
					{
						Cover = FullCover.Instance,
						ViewDirection = mover.ViewDirection,
						AllowedPeeks =
						{
							PeekInFront = true
						}
					};
				}
			}
			// Any combination not handled above yields no cover and no peeks.
			return new CoverType
			{
				ViewDirection = mover.ViewDirection
			};
		}
	}
}
