/*
 * Applies a status value operation to a composite and returns its single change feedback. Single
 * throws unless exactly one feedback results, and Cast throws if any feedback is of another type.
 */
using System.Linq;
using Dalvevio.Core.Compatibility;
using Dalvevio.GameLogic.Effects;
using Dalvevio.GameLogic.Operations;

#pragma warning disable 1591
namespace RENSAREN.ServerClientCommons.GameLogic.Effects
{
	public static class StatusValueOperationExtensions
	{
		public static Dalvevio.GameLogic.Effects.StatusValueChangedFeedback ApplyAndExtractFeedback(this StatusValueOperation self, IComposite composite)
		{
			return self.ApplyTo(composite).Cast<Dalvevio.GameLogic.Effects.StatusValueChangedFeedback>().Single();
		}
	}
}
#pragma warning restore 1591
