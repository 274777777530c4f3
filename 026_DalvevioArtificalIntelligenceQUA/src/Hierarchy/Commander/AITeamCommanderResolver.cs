/*
 * Static registry that maps names to factories for AnAITeamCommander. GetCommander looks a name up
 * and calls its factory with a new AITeamCommanderCreationContext. Registration keeps the first
 * factory for a name and silently ignores later ones with the same name. The static constructor
 * registers NullAITeamCommander twice: under "DefaultNullCommander" and under its type name.
 */
using System;
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.RandomNumbers;

namespace Dalvevio.ArtificalIntelligence.QUATAZA.Hierarchy.Commander
{
	public static class AITeamCommanderResolver
	{
		private static readonly Dictionary<string, Func<AITeamCommanderCreationContext, AnAITeamCommander>> sCommanderCreatorDictionary = new Dictionary<string, Func<AITeamCommanderCreationContext, AnAITeamCommander>>();
		private static readonly List<string> sNullCommanders= new List<string>();
		/// <summary>
		/// Returns the list itself, so anything a caller adds to or removes from it changes the
		/// registry's record.
		/// </summary>
		public static List<string> NullCommanders {  get { return sNullCommanders; } }

		static AITeamCommanderResolver()
		{
			Register<NullAITeamCommander>("DefaultNullCommander", context => new NullAITeamCommander(context.Team, context.GameworldInstance, context.RandomNumberGenerator));
			// Add all non agent commander that will add to the null commander list
			Register<NullAITeamCommander>(context => new NullAITeamCommander(context.Team, context.GameworldInstance, context.RandomNumberGenerator));
		}

		public static void Register<T>(Func<AITeamCommanderCreationContext, T> creatorFunc) where T : AnAITeamCommander
		{
			// Uses the type's simple name as the key, so Register<NullAITeamCommander>(f) stores f
			// under "NullAITeamCommander".
			Register(typeof(T).Name, creatorFunc);
		}

		public static void Register<T>(string name, Func<AITeamCommanderCreationContext, T> creatorFunc) where T : AnAITeamCommander
        {
			if (sCommanderCreatorDictionary.ContainsKey(name))
				return;

			// The factory is wrapped so that a Func returning T can be stored as a Func returning
			// the AnAITeamCommander base type.
			sCommanderCreatorDictionary.Add(name, context => creatorFunc(context));

			// Only types that do not implement IAgentAITeamCommander are added to NullCommanders,
			// and only on the first registration of their name.
			if (!typeof(IAgentAITeamCommander).IsAssignableFrom(typeof(T)))
			{
				sNullCommanders.Add(name);
			}
		}

		public static AnAITeamCommander GetCommander(string commanderString, IAIAgent commandingAgent, IAITeam aiTeam, IGameworldInstance gameworldInstance, IRandomNumberGenerator randomNumberGenerator)
		{
			// Both an empty name and an unknown name give null, so a caller cannot tell the two
			// apart.
			if (string.IsNullOrEmpty(commanderString))
			{
				return null;
			}

			Func<AITeamCommanderCreationContext, AnAITeamCommander> commanderCreator;
			if (sCommanderCreatorDictionary.TryGetValue(commanderString, out commanderCreator))
			{
				var context = new AITeamCommanderCreationContext(commandingAgent, aiTeam, gameworldInstance, randomNumberGenerator);
				return commanderCreator.Invoke(context);
			}

			return null;
		}
	}
}
