using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.ViewModels;
using RENSAREN.Client.UserInterface.Animations;
using Element = RENSAREN.Client.UserInterface.Utilities.Element;

namespace RENSAREN.Client.UserInterface.CharacterSpawnPanel
{
	public partial class CharacterSpawnPanelLogic
	{
		/// <summary>
		/// Seconds the panel takes to fade in or out.
		/// </summary>
		private const float TRANSITION_TIME = 0.15f;

		/// <summary>
		/// The panel is shown while there is a spawn selection: it is switched on and fades in when
		/// one arrives, and fades out and is switched off when it goes.
		/// </summary>
		private void BindFadeInFadeOut(IObservableValue<ISpawnSelectionViewModel> spawnSelection)
		{
			mAnimations.TriggerOn(spawnSelection, selection => selection != null)
				.Do(() => CharacterSpawnPanel.Visible = true)
				.Linear(Element.Alpha(CharacterSpawnPanel), 0f, 1f, TRANSITION_TIME);
			mAnimations.TriggerOn(spawnSelection, selection => selection == null)
				.Linear(Element.Alpha(CharacterSpawnPanel), 1f, 0f, TRANSITION_TIME)
				.Do(() => CharacterSpawnPanel.Visible = false);
		}
	}
}
