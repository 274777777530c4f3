/*
 * Declares the settable per-season win count and league point total of an account.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay.Account
{
    public interface ISeasonAccountData
    {
        #region properties
        int Wins { get; set; }

        int LeaguePoints { get; set; }
        #endregion
    }
}
