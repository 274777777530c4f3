namespace TormeTo.Designed
{
	/// <summary>
	/// Kind of a designed field: a data value with state, or a remote call whose arguments the
	/// field's data type string lists.
	/// </summary>
	public enum DesignedFieldType
	{
		Native,
		RMI
	}
}
