/*
 * Declares a temporary loadout that only answers whether it holds a given shell.
 */
namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay
{
	public interface ITemporaryLoadoutController
	{
		bool HasShell(ulong aetherShellId);
	}
}
