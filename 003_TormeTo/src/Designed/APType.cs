namespace TormeTo.Designed
{
	/// <summary>
	/// Transport kind a designed entity type is registered for; passed as the first argument of
	/// DesignedEntityType.
	/// </summary>
	public static class APType
	{
		public const int TCP = 0;
	}
}
