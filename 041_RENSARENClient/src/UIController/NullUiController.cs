/*
 * An AnUIController built with no GameObject that adds no behavior of its own.
 */
using RENSAREN.Client.UIController.StateMachine;

namespace RENSAREN.Client.UIController
{
	public class NullUiController : AnUIController
	{
		public NullUiController() : base(null) { }
	}	
}
