/*
 * Shows stats for a sequence of Entity objects, passed as visualEntities.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using System.Collections.Generic;

namespace RENSAREN.Client.UIController.BattleUI
{
	public interface IStatsPanelController
	{
		void Show(IEnumerable<Entity> visualEntities);
	}
}
