namespace RENSAREN.Client.Debugging.Modules
{
	/// <summary>
	/// One line of the memory report: what was measured, its size in bytes and its kind (the Unity
	/// object's type name, or "Code" for the process totals).
	/// </summary>
	public class MemoryInfoEntry
	{
		private string m_Name;

		private int m_Size;

		private string m_Type;

		public string Name
		{
			get
			{
				return m_Name;
			}
			set
			{
				m_Name = value;
			}
		}

		public int Size
		{
			get
			{
				return m_Size;
			}
			set
			{
				m_Size = value;
			}
		}

		public string Type
		{
			get
			{
				return m_Type;
			}
			set
			{
				m_Type = value;
			}
		}
	}
}
