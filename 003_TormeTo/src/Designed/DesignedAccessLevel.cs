/*
 * Three-step access level: False is 0, Owner is 1, True is 2.
 */
namespace TormeTo.Designed
{
	public enum DesignedAccessLevel
	{
		False,
		Owner,
		True
	}
}
