/*
 * Holds what is needed to show a floating text, either over an entity or at a grid position, and
 * turns it into a visualization item. The two short constructors fix the target kind and fill the
 * unused slot with null or IntVector2D.InvalidVector before chaining to the full constructor,
 * which passes the entity to the base class. CreateVisualizationItem then switches on the stored
 * target kind to pick the matching factory overload.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations
{
	/// <summary>
	/// Calculation result for a floating text representation
	/// </summary>
	public class FloatingTextCalculationResult : ACalculationResult
	{
		#region private properties
		private readonly bool mCallbackWaitForFinish;
		private readonly string mStyle;
		private readonly FloatingTextTarget mTarget;
		private readonly IntVector2D mTargetPosition;
		private readonly string mText;
		#endregion

		#region constructors
		/// <summary>
		/// Entity-targeted text; the position is set to IntVector2D.InvalidVector because the
		/// Entity branch never reads it.
		/// </summary>
		public FloatingTextCalculationResult(Entity targetEntity, string text, string style = "Default", bool callbackWaitForFinish = false)
			:this(FloatingTextTarget.Entity, targetEntity, IntVector2D.InvalidVector, text, style, callbackWaitForFinish)
		{
		}

		/// <summary>
		/// Position-targeted text; no entity is passed to the base class.
		/// </summary>
		public FloatingTextCalculationResult(IntVector2D targetPosition, string text, string style = "Default", bool callbackWaitForFinish = false)
			: this(FloatingTextTarget.Position, null, targetPosition, text, style, callbackWaitForFinish)
		{
		}

		public FloatingTextCalculationResult(FloatingTextTarget target, Entity targetEntity, IntVector2D targetPosition, string text, string style = "Default", bool callbackWaitForFinish = false)
			: base(targetEntity)
		{
			mTarget = target;
			mTargetPosition = targetPosition;
			mText = text;
			mStyle = style;
			mCallbackWaitForFinish = callbackWaitForFinish;
		}

		#endregion

		public override IVisualizationItem CreateVisualizationItem(IVisualizationItemFactory visualizationItemFactory)
		{
			// Only the target kind decides the overload. An Entity result whose entity is null
			// still goes down the entity path.
			switch (mTarget)
			{
				case FloatingTextTarget.Entity:
					return visualizationItemFactory.CreateFloatingTextVisualizationItem(Target, mText, mStyle, mCallbackWaitForFinish);
				case FloatingTextTarget.Position:
					return visualizationItemFactory.CreateFloatingTextVisualizationItem(mTargetPosition, mText, mStyle, mCallbackWaitForFinish);
			}
			// Any other FloatingTextTarget value is logged as an error and yields no visualization
			// item.
			Logger.Default.Error(nameof(FloatingTextCalculationResult) + @": Unkown target " + mTarget);
			return null;
		}
	}
}
