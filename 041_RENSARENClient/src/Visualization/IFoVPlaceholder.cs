/*
 * Adds and removes spotters, each identified by an int detector.
 */
namespace RENSAREN.Client.Visualization
{
	public interface IFoVPlaceholder
	{
		void AddSpotter(int detector);
		void RemoveSpotter(int detector);
	}
}
