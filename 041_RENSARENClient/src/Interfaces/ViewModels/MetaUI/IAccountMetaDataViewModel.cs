/*
 * Account metadata as observables for UI binding. It covers name, level, experience and experience
 * required, season, league points, currency, Elo and AI Elo, season wins, tutorial save point and
 * mission bonus points. It also holds observable collections of active daily quest slots and
 * triggered rate-dialogue achievement ids, plus a soft currency balance model.
 */
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Account;
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;

namespace RENSAREN.Client.Interfaces.ViewModels.MetaUI
{
	public interface IAccountMetaDataViewModel
	{
        IObservableValue<string> AccountName { get; }

        IObservableValue<int> Level { get; }

        IObservableValue<int> Experience { get; }

        IObservableValue<int> ExperienceRequired { get; }

        IObservableValue<int> SeasonId { get; }

        IObservableValue<int> LeaguePoints { get; }

        IObservableValue<int> SoftCurrency { get; }

        IObservableValue<int> EloPoints { get; }

        IObservableValue<int> AiEloPoints { get; }

        IObservableValue<int> SeasonWins { get; }

        IObservableValue<int> LastTutorialSavePoint { get; }

	    IObservableValue<int> MissionBonusPoints { get; }
		IObservableCollection<AccountDailyQuestSlotData> ActiveDailyQuests { get; }
		IObservableCollection<int> TriggeredRateDialogueAchievements { get; }

		ISoftCurrencyBalanceViewModel SoftCurrencyBalance { get; }
	}
}
