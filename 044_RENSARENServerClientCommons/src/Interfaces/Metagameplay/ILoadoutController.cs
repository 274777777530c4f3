/*
 * Declares control of a loadout: read its items, characters and core as LoadoutAgent entries, set
 * the ship, add or remove characters and shells, set skins, check validity and whether a shell is
 * equipped, and reach the underlying Loadout directly.
 */
using System.Collections.Generic;

namespace RENSAREN.ServerClientCommons.Interfaces.Metagameplay
{
    public interface ILoadoutController
    {
        #region properties
        IEnumerable<LoadoutAgent> Items { get; }

        IEnumerable<LoadoutAgent> Characters { get; }

        LoadoutAgent Core { get; }
        #endregion

        void SetShip(ulong shipId);

        void AddCharacter(ulong characterId);

        void RemoveCharacter(ulong characterId);

        void AddShell(ulong shellId);

        void RemoveShell(ulong shellId);

        void SetSkinForCharacter(ulong character, ulong skin);

        void SetShipSkin(ulong skin);

        bool IsValid { get; }

        Loadout ___TemporarilyExposedLoadout___ { get; }

        bool HasShellEquippedInLoadout(ulong shellId);
    }
}
