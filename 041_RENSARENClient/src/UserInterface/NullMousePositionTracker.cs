using RENSAREN.Client.Interfaces.UserInterface;
using System;
using RENSAREN.Core.Compability.Interfaces.Math;

namespace RENSAREN.Client.UserInterface
{
	/// <summary>
	/// An implementation of <see cref="IMousePositionTracker"/> which does nothing and is to be used as a formal implementation
	/// in case there is no specifc implementation for a specific platform implemented.
	/// </summary>
	public class NullMousePositionTracker : IMousePositionTracker
	{
	    public void Dispose()
	    {
	    }

	    private EventHandler mOnGridPositionChangedDelegate;

		/// <summary>
		/// Always the position which is not on the grid.
		/// </summary>
		public IntVector2D GridPosition
		{
			get
            {
                // This returns the shared off-grid sentinel from DefaultMousePositionTracker,
                // which matches HoveringOverGrid being false.
                return DefaultMousePositionTracker.PositionNotOnGrid;
            }
		}

		/// <summary>
		/// Always false.
		/// </summary>
		public bool HoveringOverGrid
		{
            get
            {
                return false;
            }
		}

		public event EventHandler OnGridPositionChanged
		{
			add
			{
				// Handlers are kept in a private delegate, so add and remove stay balanced for
				// subscribers.
				mOnGridPositionChangedDelegate += value;
			}
			remove
			{
				mOnGridPositionChangedDelegate -= value;
			}
		}

	}
}
