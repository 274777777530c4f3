using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;

namespace RENSAREN.UnityCommons.Gameplay.MissionEnd
{
	/// <summary>
	/// Editor condition that allows to define a gameworld status value as winning 
	/// condition.
	/// </summary>
	public class GameworldStatusValueEditorCondition : AnEditorEndMissionCondition
	{
		/// <summary>
		/// Read directly by TeamConfiguration.GetVictoryConditions when victory conditions are
		/// exported.
		/// </summary>
		[UsedImplicitly] public StatusValueThresholdComparison Comparer;
		[UsedImplicitly] public int StatusValue;
		[UsedImplicitly] public int Treshold;


		public override bool Editable()
		{
			return true;
		}
	}
}
