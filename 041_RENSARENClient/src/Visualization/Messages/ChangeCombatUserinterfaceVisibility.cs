/*
 * Message carrying whether the combat user interface should be shown or hidden.
 */
namespace RENSAREN.Client.Visualization.Messages
{
	public class ChangeCombatUserinterfaceVisibility
	{
		public ChangeCombatUserinterfaceVisibility(bool state)
		{
			State = state;
		}
		public bool State { get; private set; }
	}
}
