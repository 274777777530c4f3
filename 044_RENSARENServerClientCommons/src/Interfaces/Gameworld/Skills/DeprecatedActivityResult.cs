/*
 * Holds an activity result as a plain settable pair, an integer id and its damage evaluation
 * result, with the whole type flagged obsolete.
 */
using RENSAREN.Core.Compability.Interfaces.Math;
using System;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld.Skills
{
	[Obsolete]
    public class DeprecatedActivityResult
    {
		private int _id;
		public int Id
		{
			get { return _id; }
			set { _id = value; }
		}

		private DamageEvaluationResult _damageEvaluationResult;
		public DamageEvaluationResult DamageEvaluationResult
		{
			get { return _damageEvaluationResult; }
			set { _damageEvaluationResult = value; }
		}
    }
}
