/*
 * League tier change data; only Title is settable, and the other members are read-only.
 */
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Leagues;

namespace RENSAREN.Client.Interfaces.ViewModels.Leagues
{
	public interface ILeagueTierChangeViewModel
	{
		LeagueTier LeagueTier { get; }

		int LeaguePoints { get; }

		string Text { get; }

		string Title { get; set; }
	}
}
