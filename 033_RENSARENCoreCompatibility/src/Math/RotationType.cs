namespace RENSAREN.Core.Compatibility.Math
{
	/// <summary>
	/// from http://www.gamedev.net/topic/486847-detecting-clockwise-or-counterclockwise-given-a-starting-point-and-a-radii-angle/
	/// 
	/// If you can use cross products, points P1, P2, P3. Let 
	/// 
	/// u = P1 - P2
	/// v = P3 - P2
	/// 
	/// if u x v > 0, then angle the P1, P2, P3 is clockwise. 
	/// if u x v < 0, then angle the P1, P2, P3 is counterclockwise
	/// 
	/// Remember to use a right-handed coordinate system, or else cross products
	/// will not be symettric.
	/// 
	/// Otherwise, we need to test for a change in angle.
	/// </summary>
	public class RotationType
	{
		/// <summary>
		/// Publicly settable, so changing Direction on a shared instance affects every caller.
		/// </summary>
		public int Direction { get; set; }

		private RotationType(int direction)
		{
			Direction = direction;
		}

		public static RotationType ClockWise = new RotationType(1);
		public static RotationType CounterClockwise = new RotationType(-1);
	}
}
