namespace Dalvevio.GameLogic.Framework
{
	/// <summary>
	/// A function whose input and output are of the same type, such as float to float.
	/// </summary>
	public interface IFunction<T> : IFunction<T, T>
	{
	}
}
