/*
 * Cost contract over a composite payer: a condition, an operation, an affordability check and a
 * deduction that returns operation feedback.
 */
using System.Collections.Generic;
using Dalvevio.Core.Compatibility;
using Dalvevio.GameLogic.Effects;
using Dalvevio.GameLogic.Operations;

namespace Dalvevio.GameLogic.Framework
{
	public interface ICost
	{
		ICondition<IComposite> Condition { get; }
		AnOperation Operation { get; }
		bool CanBeAffordedBy(IComposite payer);
		IEnumerable<AnOperationFeedback> DeductFrom(IComposite payer);
	}
}
