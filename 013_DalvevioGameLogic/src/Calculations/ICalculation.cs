/*
 * Contract for a calculation applied to a reference-type activity context.
 */
namespace Dalvevio.GameLogic.Calculations
{
	public interface ICalculation<in TActivity>
		where TActivity : class
	{
		void ApplyTo(TActivity activityContext);
	}
}
