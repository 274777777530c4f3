/*
 * Callback signature for a context-menu skill activation, carrying the skill, the source and
 * executing entities, the target grid position and the target entity.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility.Math;

namespace RENSAREN.Client.UIController.BattleUI
{
	public delegate void ContextMenuSkillActivatedDelegate(SkillDefinition skill, Entity source, Entity executingEntity, IntVector2D targetPosition, Entity target);
}
