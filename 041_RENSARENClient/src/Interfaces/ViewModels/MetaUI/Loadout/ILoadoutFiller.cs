/*
 * Picks loadout content from a content pool: a ship, aether shells and champions; the pool reaches
 * the filler only through Initialize.
 */
using RENSAREN.Client.Interfaces.ViewModels.MetaUI.Content;
using System.Collections.Generic;

namespace RENSAREN.Client.Interfaces.ViewModels.MetaUI.Loadout
{
	public interface ILoadoutFiller
	{
		void Initialize(IContentViewModelPool contentViewModelPool);
		IShipContentViewModel GetShip();
		IEnumerable<IContentViewModel> GetAetherShells();
		IEnumerable<IContentViewModel> GetChampions();
	}
}
