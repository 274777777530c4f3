namespace Dalvevio.GameLogic.Framework
{
	/// <summary>
	/// Maps a float to a float, for example to cap a status value.
	/// </summary>
	public interface IFloatFunction : IFunction<float>
	{
	}
}
