namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map
{
	using System;
	using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
	using global::RENSAREN.Core.Compatibility.Math;

	/// <summary>
	/// Determines Line of sight
	/// </summary>
	public class ShadowVolume
	{
		#region private fields

		private Line2D mLowerBound;
		private Line2D mUpperBound;
		private bool mMerged;// The radius of unit sized cylinder
		/// <summary>
		/// Half the diagonal of a unit cell (about 0.707), so the outer bounds enclose a whole cell
		/// whichever way it is rotated.
		/// </summary>
		private readonly float mRadius = (float)Math.Sqrt(2f) / 2f;

        #endregion

        #region public properties, methods and indexer

        /// <summary>
        /// Gets the direction the LOS is.
        /// </summary>
        /// <value>The direction vector</value>
        public Vector2D Direction { get; private set; }

		/// <summary>
		/// Gets the upper inner bound.
		/// </summary>
		/// <value>The upper inner bound.</value>
		public Line2D UpperInnerBound { get; private set; }

		/// <summary>
		/// Gets the lower inner bound.
		/// </summary>
		/// <value>The lower inner bound.</value>
		public Line2D LowerInnerBound { get; private set; }

		#endregion

		#region constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="ShadowVolume" /> class.
		/// </summary>
		/// <param name="direction">The direction.</param>
		public ShadowVolume(Vector2D direction)
		{
			this.Direction = direction.Normalize();
			// The outer bounds are offset by the radius on each side of the ray through the
			// origin. The inner bounds start on the ray itself.
			this.mLowerBound = Line2D.CreateFrom((this.Direction.RotateCounterClockwise()) * this.mRadius, direction);
			this.mUpperBound = Line2D.CreateFrom(this.Direction.RotateClockwise() * this.mRadius, direction);
			this.UpperInnerBound = Line2D.CreateFrom(Vector2D.Zero, direction);
			this.LowerInnerBound = Line2D.CreateFrom(Vector2D.Zero, direction);
		}

		#endregion

		#region public methods

		/// <summary>
		/// Determines whether a position is in los bounds.
		/// </summary>
		/// <param name="position">The position to check</param>
		/// <returns>
		///   <c>true</c> if [is in volume] [the specified position]; otherwise, <c>false</c>.
		/// </returns>
		public bool IsInVolume(IntVector2D position)
		{
			return this.mUpperBound.IsLineAboveOrIntersecting(position) && this.mLowerBound.IsLineBelowOrIntersecting(position);
		}

		/// <summary>
		/// Determines whether a position is is shadowed. This happens, if at <paramref name="position" /> units smaller than one cell try to fit.
		/// </summary> 
		/// <param name="position">The position</param>
		/// <returns>
		///   <c>true</c> if the specified position is shadowed; otherwise, <c>false</c>.
		/// </returns>
		public bool IsShadowed(IntVector2D position)
		{
			// An unmerged volume never shadows, because its inner bounds coincide on a single
			// line.
			return this.mMerged && this.UpperInnerBound.IsLineAboveOrIntersecting(position) && this.LowerInnerBound.IsLineBelowOrIntersecting(position);
		}

		/// <summary>
		/// Merges the with another volume.
		/// </summary>
		/// <param name="other">The other.</param>
		public void MergeWith(ShadowVolume other)
		{
			// The volume whose lower bound has the smaller Y direction gives the lower edges and
			// the other gives the upper edges, so the merged volume spans both.
			var lowerVolume = this.mLowerBound.Direction.Y > other.mLowerBound.Direction.Y ? other : this;
			var upperVolume = this.mLowerBound.Direction.Y > other.mLowerBound.Direction.Y ? this : other;

			this.mMerged = true;
			this.LowerInnerBound = lowerVolume.LowerInnerBound;
			this.mLowerBound = lowerVolume.mLowerBound;
			this.mUpperBound = upperVolume.mUpperBound;
			this.UpperInnerBound = upperVolume.UpperInnerBound;

			// The merged direction bisects the two unit directions.
			this.Direction = (lowerVolume.Direction + upperVolume.Direction).Normalize();
		}

		/// <summary>
		/// Determines whether this instance should be merged with another.
		/// </summary>
		/// <param name="other">The other.</param>
		/// <param name="controlLine">The control line.</param>
		/// <returns>
		///   <c>true</c> if this instance should be merged with another; otherwise, <c>false</c>.
		/// </returns>
		public bool ShouldBeMergedWith(ShadowVolume other, Line2D controlLine)
		{
			// Volumes with an equal direction, or a direction that is already shadowed, merge
			// without any intersection test.
			if (other.Direction == this.Direction || this.IsShadowed(this.Direction.RoundToIntVector2D()))
			{
				return true;
			}

			Vector2D distinctPoint;

			// Overlapping outer bounds only justify a merge when they cross above the control
			// line.
			if (this.mLowerBound.IntersectionWith(other.mUpperBound, out distinctPoint) && controlLine.IsLineAbove(distinctPoint))
			{
				return true;
			}

			if (this.mUpperBound.IntersectionWith(other.mLowerBound, out distinctPoint) && controlLine.IsLineAbove(distinctPoint))
			{
				return true;
			}

			return false;
		}
		#endregion
	}
}
