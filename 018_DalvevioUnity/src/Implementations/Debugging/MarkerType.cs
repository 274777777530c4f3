/*
 * Enumerates two marker kinds, Round and Field, with values 0 and 1.
 */
namespace Dalvevio.Unity.Implementations.Debugging
{
	public enum MarkerType
	{
		Round,
		Field
	}
}
