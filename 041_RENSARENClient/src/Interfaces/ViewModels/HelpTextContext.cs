/*
 * Lists help text contexts; None is first, so it is the default value.
 */
namespace RENSAREN.Client.Interfaces.ViewModels
{
    public enum HelpTextContext
    {
		None,
		YourTurn,
		EnemyTurn,
		YouAreSpawning,
		EnemyIsSpawning,
		TurnTimedOut
    }
}
