/*
 * Carries a condition's name and description and passes both to the base class's member map.
 */
using System.Collections.Generic;
using JsonFx.Json;

namespace RENSAREN.ServerClientCommons.Interfaces.VisualGameworld
{
	public class ConditionPresentationData : APresentationData
	{
		/// <summary>
		/// Name and Description start as empty strings, so a freshly made condition never reports
		/// null text unless a caller assigns null afterwards.
		/// </summary>
		public ConditionPresentationData()
		{
			this.Name = string.Empty;
			this.Description = string.Empty;
		}

		private string mName;
		public string Name
		{
			get
			{
				return this.mName;
			}
			set
			{
				this.mName = value;
			}
		}

		private string mDescription;
		public string Description
		{
			get
			{
				return this.mDescription;
			}
			set
			{
				this.mDescription = value;
			}
		}

		protected override IEnumerable<KeyValuePair<string, SerializableMember>> GetSubclassMembers()
		{
			return new Dictionary<string, SerializableMember>
			{
				{ "Name", new SerializableMember(this, "Name") },
				{ "Description", new SerializableMember(this, "Description") }
			};
		}
	}
}
