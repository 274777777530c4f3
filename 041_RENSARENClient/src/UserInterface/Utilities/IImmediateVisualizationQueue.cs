/*
 * Generic contract for enqueuing items of type T; it exposes no way to dequeue them.
 */
namespace RENSAREN.Client.UserInterface.Utilities
{
	public interface IImmediateVisualizationQueue<T>
	{
		void Enqueue(T item);
	}
}
