/*
 * Answers whether an aether shell id is in the AetherShellIds of the single loadout given at
 * construction.
 */
using RENSAREN.ServerClientCommons.Interfaces.Metagameplay;

namespace RENSAREN.ServerClientCommons.Metagameplay
{
    public class TemporaryLoadoutController : ITemporaryLoadoutController
    {
        private readonly Loadout mLoadout;

        public TemporaryLoadoutController(Loadout loadout)
        {
            mLoadout = loadout;
        }

        public bool HasShell(ulong aetherShellId)
        {
            return mLoadout.AetherShellIds.Contains(aetherShellId);
        }
    }
}
