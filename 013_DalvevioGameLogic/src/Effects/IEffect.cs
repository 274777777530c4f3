/*
 * Contract for an effect applied to a reference-type activity context.
 */
namespace Dalvevio.GameLogic.Effects
{
	public interface IEffect<in TActivity>
		where TActivity : class
	{
		void ApplyTo(TActivity context);
	}
}
