/*
 * Holds one record of four values (device, timestamp, address and content) behind plain get/set
 * properties with no checks, so each may stay null.
 */
namespace RENSAREN.Client.Debugging
{
	public class InfoEntry
	{
		private string m_Device;

		private string m_Timestamp;

		private string m_Address;

		private object m_Content;

		public string Device
		{
			get
			{
				return m_Device;
			}
			set
			{
				m_Device = value;
			}
		}

		/// <summary>
		/// Stored as text, so no date format is parsed or checked here.
		/// </summary>
		public string Timestamp
		{
			get
			{
				return m_Timestamp;
			}
			set
			{
				m_Timestamp = value;
			}
		}

		public string Address
		{
			get
			{
				return m_Address;
			}
			set
			{
				m_Address = value;
			}
		}

		/// <summary>
		/// Typed as object, so readers must cast it themselves.
		/// </summary>
		public object Content
		{
			get
			{
				return m_Content;
			}
			set
			{
				m_Content = value;
			}
		}
	}
}
