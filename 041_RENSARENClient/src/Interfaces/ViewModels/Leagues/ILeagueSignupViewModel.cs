/*
 * League signup model: Signup and DisplayLeague actions, the initial LeagueTier and an observable
 * rank-determined flag.
 */
using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Leagues;

namespace RENSAREN.Client.Interfaces.ViewModels.Leagues
{
	public interface ILeagueSignupViewModel
	{
		void Signup();
		LeagueTier InitialTier { get; }
		IObservableValue<bool> IsRankDetermined { get; }
		void DisplayLeague();
	}
}
