namespace TormeTo.Designed
{
	/// <summary>
	/// Who may write, lazy-load or read a designed field; stored as the DesignedAccessLevel of the
	/// same number: None is no one, Server only the owner, All everyone.
	/// </summary>
	public enum DesignedFieldRights
	{
		None = DesignedAccessLevel.False,
		Server = DesignedAccessLevel.Owner,
		All = DesignedAccessLevel.True
	}
}
