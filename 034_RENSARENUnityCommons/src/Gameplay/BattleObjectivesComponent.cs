using System.Collections.Generic;
using RENSAREN.Core.Compatibility.Coverage;
using RENSAREN.UnityCommons.Gameplay.MissionEnd;
using UnityEngine;

namespace RENSAREN.UnityCommons.Gameplay
{
	/// <summary>
	/// Holds a list of battle objectives which are copied to the game world at runtime.
	/// <example>
	/// Some battle objectives may be about how a specified set of characters must survive a mission.
	/// Such a battle objective might be defined on one map for all three characters in a squad, but on
	/// another just for two of them.
	/// You may define two battle objectives here which reference different character sets.
	/// </example>
	/// </summary>
	[IgnoreForCoverage]
	public class BattleObjectivesComponent : MonoBehaviour
	{
		/// <summary>
		/// Hidden from the default inspector, but still serialized, so the list is saved with the
		/// scene.
		/// </summary>
		[SerializeField]
		[HideInInspector]
		public List<BattleObjectiveDefinition> Objectives = new List<BattleObjectiveDefinition>();
	}
}
