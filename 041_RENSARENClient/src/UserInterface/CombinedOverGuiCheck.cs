/*
 * Merges several IOverGuiCheck instances into one. The checks run in constructor order, and the
 * first result other than NotOverGui wins and skips the rest; with no checks the result is
 * NotOverGui. Input field focus is reported when any check has it.
 */
using System.Linq;

namespace RENSAREN.Client.UserInterface
{
	public class CombinedOverGuiCheck : IOverGuiCheck
	{
		private readonly IOverGuiCheck[] mChecks;

		public CombinedOverGuiCheck(params IOverGuiCheck[] checks)
		{
			mChecks = checks;
		}

		public OverGuiCheckResult OverGuiCheck()
		{
			foreach (var check in mChecks)
			{
				var result = check.OverGuiCheck();
				if (result != OverGuiCheckResult.NotOverGui)
				{
					return result;
				}
			}
			return OverGuiCheckResult.NotOverGui;
		}

		public bool HasInputFieldFocus()
		{
			return mChecks.Any(c => c.HasInputFieldFocus());
		}
	}
}
