/*
 * Contract for keeping gear and weapon loadouts through paired Register and UnRegister overloads.
 * CopyLoadoutsTo copies them onto another entity controller for a given layer and returns an
 * IDisposable.
 */
using RENSAREN.UnityCommons.Animation;
using RENSAREN.UnityCommons.Visualization.Utilities;
using System;

namespace RENSAREN.Client.Visualization.Agents
{
	interface ILoadoutVisualEntity
	{
		void Register( VisualGearLoadout gearLoadout );
		void Register( CharacterWeaponLoadout weaponLoadout );
		void UnRegister( VisualGearLoadout gearLoadout );
		void UnRegister( CharacterWeaponLoadout weaponLoadout );
		IDisposable CopyLoadoutsTo( IUnityEntityController unityCharacterController, Layer actionRender );
	}
}
