/*
 * Returns account credentials either read from player prefs or randomly generated and then saved
 * there.
 */
namespace RENSAREN.Client.Interfaces.Account
{
    public interface IAccountCredentialsProvider
    {
        AccountCredentials GetCredentialsFromPlayerPrefs();
        AccountCredentials GenerateRandomCredentialsAndSaveToPlayerPrefs();
    }
}
