/*
 * Per-team asset holding control flags, a commander name, the team id, a description and a list of
 * end-mission condition assets. GetVictoryConditions turns that list into a TeamVictoryConditions
 * record: one flag for each of the two settingless condition types, plus one status value entry
 * per GameworldStatusValueEditorCondition. The editor background color is resolved from the team
 * id.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
using RENSAREN.UnityCommons.Gameplay.Spawning;
using UnityEngine;


namespace RENSAREN.UnityCommons.Gameplay.MissionEnd
{
	[SerializeField]
    public class TeamConfiguration : EditableScriptableObject
    {

        [SerializeField]
        public bool AiControlled;

        [SerializeField]
        public bool IsMapAuthority;

        [SerializeField]
        public string NullAITeamCommanderName;

        [SerializeField]
        public int Team;

        [SerializeField]
        public string Description = string.Empty;

        [SerializeField]
        public List<AnEditorEndMissionCondition> EditorEndMissionConditions = new List<AnEditorEndMissionCondition>();

        public void Add(System.Type supportedType)
        {
            // Types from EditorEndMissionConditionRepository.AvailableConditions fit this cast,
            // since each of them derives from AnEditorEndMissionCondition.
            EditorEndMissionConditions.Add((AnEditorEndMissionCondition) ScriptableObject.CreateInstance(supportedType));
        }

	    public void Delete(AnEditorEndMissionCondition endMissionCondition)
	    {
	        EditorEndMissionConditions.Remove(endMissionCondition);
	    }

		public TeamVictoryConditions GetVictoryConditions()
		{
			// Each status value condition becomes one entry, in list order. Several settingless
			// conditions of the same type still set only one true flag.
			var gameworldStatusValueConditions =
				EditorEndMissionConditions.OfType<GameworldStatusValueEditorCondition>()
										  .Select(c => new GameworldStatusValueVictoryCondition() { StatusValueId = c.StatusValue, Threshold = c.Treshold, Comparer = c.Comparer })
									      .ToList();

			return new TeamVictoryConditions()
			{
				TeamId = Team,
				WinsWhenAllOpponentsAreEliminated = EditorEndMissionConditions.Any(c => c is AllOtherTeamsEliminatedEditorCondition),
				WinsWhenAllPlayerCharactersAreEliminated = EditorEndMissionConditions.Any(c => c is AllPlayerControlledCharactersEliminatedEditorCondition),
				GameworldStatusValueVictoryConditions = gameworldStatusValueConditions.ToArray()
			};
		}

		public override bool Editable()
        {
            return true;
        }

		public override Color BackgroundColor()
		{
			return TeamInfo.ResolveColor(Team);
		}
	}
}
