/*
 * Finds no side steps and no walls: every overload returns a new empty list, whatever positions or
 * side-stepping component it receives.
 */
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using global::RENSAREN.Core.Compatibility.Math;

namespace Dalvevio.RENSAREN.ServerClientCommons.Metagameplay.NullImplementations {

	public class NullSideStepEvaluator : ISideStepEvaluator {

		/// <summary>
		/// Each call returns a new list, so a caller that casts and changes one affects no other
		/// caller.
		/// </summary>
		public IEnumerable<SideStepResult> GetSideSteps(IntVector2D startPosition, IntVector2D endPosition, SideSteppingComponent sourceSideSteppingComponent) {
			return new List<SideStepResult>();
		}

		public IEnumerable<SideStepResult> GetSideSteps(IntVector2D startPosition, SideSteppingComponent sourceSideSteppingComponent) {
			return new List<SideStepResult>();
		}

		public IEnumerable<SideStepResult> GetSideSteps(IntVector2D startPosition, IntVector2D endPosition) {
			return new List<SideStepResult>();
		}

		public List<DirectionType> EvaluateWalls(IntVector2D startPosition) {
			return new List<DirectionType>();
		}

	}

}
