/*
 * Builds the view model for one character leaving the rotation. The constructor copies the
 * character's icon and dismissal texts from static game data, then starts an asynchronous score
 * lookup that fills ScoreValue later. The score is fetched through the score service with a key
 * built from the account hash, the character id and a skill id taken from static score display
 * data. Until that promise resolves, ScoreValue holds the value of a freshly created
 * ObservableInt.
 */
using Dalvevio.Core.Compatibility.AoT;
using RENSAREN.Client.Interfaces;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using Dalvevio.Shop.Clients.Game;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;
using RENSAREN.ServerClientCommons.Interfaces.Gameworld.StaticGameData;
using Dalvevio.Unity.NGUI.DataBinding;
using UnityEngine;

namespace RENSAREN.Client.UserInterface.ViewModels.MetaUI.Content
{
	public class RotationLeaveItemViewModel: IRotationLeaveItemViewModel
	{
		public IContentViewModel ContentViewModel { get; private set; }

		public ObservableInt ScoreValue { get; set; }

		public string CharacterIcon { get; set; }

		public string DismissalTitle { get; set; }

		public string DismissalDescription { get; set; }

		public RotationLeaveItemViewModel( IContentViewModel contentViewModelViewModel, IStaticData staticData, IStaticGameData staticGameData, IRotationScoreService scoreService, string accountHash )
		{
			ContentViewModel = contentViewModelViewModel;
			ScoreValue = new ObservableInt();

			var gameLogicId = contentViewModelViewModel.GameLogicId;
			var characterData = staticGameData.Characters[ gameLogicId ];
			var scoreContainer = staticData.StaticMetagameplayData.Scores;
			var scoreDisplayContainer = staticData.StaticMetagameplayData.ScoreDisplays;
			
			// Only the character's first score id is used, and it is a key into the score display
			// container, not the score container.
			var scoreId = (ulong)characterData.ScoreIds[0];

			DismissalTitle = characterData.RotationDismissalTitle;
			DismissalDescription = characterData.RotationDismissalDescription;
			CharacterIcon = characterData.Icon;
			
			FillScoreValue( scoreService, accountHash, scoreDisplayContainer, scoreId, scoreContainer, gameLogicId );
		}

		private void FillScoreValue( IRotationScoreService scoreService, string accountHash, ScoreDisplayContainer scoreDisplayContainer
			, ulong scoreId, ScoreContainer scoreContainer, ulong championId )
		{
			var scoreDisplayData = scoreDisplayContainer[scoreId];
			var scoreData = scoreContainer[scoreDisplayData.ScoreId];
			var serviceId = scoreData.ServiceId;
			var skillId = scoreDisplayData.SkillId;
			// Example: account hash "ab", character 7 and skill 3 give the key "ab_7_3".
			var scoreKey = string.Format( "{0}_{1}_{2}", accountHash, championId, skillId );
			
			// Only the first entry of the returned window is read, and its value is cast to int.
			// On error the message is logged and ScoreValue keeps its previous value.
			scoreService.GetWindowAroundEntity( serviceId, scoreKey, 1 )
				.Then( promise =>
				{
					ScoreValue.Value = (int)promise.Value.FirstOrDefaultAotCompatible().Value;
				} )
				.OnError( promise => Debug.Log( promise.Error.Message ) );
		}

	}
}
