/*
 * Adds and reads components by agent id, resolving the id through the entity system's indexer;
 * AddComponent returns the system so calls can chain.
 */
using RENSAREN.ServerClientCommons.Interfaces.Gameworld;

namespace RENSAREN.ServerClientCommons.Gameworld
{
	public static class EntitySystemExtensions
	{
		public static IEntitySystem AddComponent<T>(this IEntitySystem self, int agentId, T component)
		{
			self.AddComponent(self[agentId], component);
			return self;
		}

		public static T GetComponent<T>(this IEntitySystem self, int agentId)
		{
			return self.GetComponent<T>(self[agentId]);
		}
	}
}
