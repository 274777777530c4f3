/*
 * Extends IActiveBattleContextSkills with pushed inputs: the active visual entity, a target grid
 * position, local-player control, and OnBusy and OnReady notifications.
 */
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.Client.Visualization.Agents;

namespace RENSAREN.Client.Selection
{
	public interface IUpdateableActiveBattleContextSkills : IActiveBattleContextSkills
	{
		void UpdateActiveEntity(IGenericVisualEntity visualEntity);
		void UpdateTargetPosition(IntVector2D targetPosition);
		void UpdateIsControlledByMyPlayer(bool isControlledByMyPlayer);
		void OnBusy();
		void OnReady();
	}
}
