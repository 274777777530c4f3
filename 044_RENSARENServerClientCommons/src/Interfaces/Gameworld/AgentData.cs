using JsonFx.Json;
using System.Collections.Generic;
using Dalvevio.Core.Compatibility;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld
{
	/// <summary>
	///     Contains all the persistent data from a agent
	/// </summary>
	public class AgentData : IJsonSerializableObject
	{
		#region Properties

		/// <summary>
		///     Data describing the character, like name and role information
		/// </summary>
		public IComposite CharacterData { get; set; }

		/// <summary>
		///     The data that is needed to create a valid Eny agent
		/// </summary>
		public IComposite CoreData { get; set; }

		#endregion

		#region Public Methods and Operators

		/// <summary>
		/// The keys must match the property names, since each is bound to the member by that name.
		/// </summary>
		public IDictionary<string, SerializableMember> GetMemberMap()
		{
			var memberMap = new Dictionary<string, SerializableMember>
				{
					{
						"CharacterData", new SerializableMember(this, "CharacterData")
					},
					{
						"CoreData", new SerializableMember(this, "CoreData")
					}
				};

			return memberMap;
		}

		#endregion
	}
}
