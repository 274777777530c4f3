/*
 * Writable side of the active-entity contract. Callers set the active visual entity and change the
 * active skill, by definition or by index. They can also cycle the movement mode and skill
 * configuration, pass on mouse position changes, and signal busy and ready states.
 * UpdateReachableRanges takes a forceUpdate flag that defaults to false.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

using RENSAREN.Client.Selection;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.Client.Visualization.Picker;

namespace RENSAREN.Client.Visualization
{
	public interface IUpdatableActiveEntity : IActiveEntity
	{
		void SetActiveEntity(IGenericVisualEntity visualEntity);
		void UpdateReachableRanges(bool forceUpdate = false);
		void UpdateActiveSkill(SkillDefinition skill, Entity executingEntity, bool isDefault = false);
		void UpdateActiveSkill(int skillIndex, Entity executinEntity);
		void CycleMovementMode();
		void CycleSkillConfiguration();
		void SkillActivated();
        void OnMousePositionChanged(PointerPosition position);
		void OnBusy();
		void OnReady();
	}
}
