/*
 * Disposable contract that takes health state, stance state and aiming through write-only setters,
 * plus the weapon currently equipped.
 */
using System;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;

namespace RENSAREN.Client.Visualization.Agents
{
	interface IHandPinManager : IDisposable
	{
		int HealthState { set; }
		int StanceState { set; }
		bool IsAiming { set; }
		void SetCurrentEquippedItem( CharacterWeapon item );
	}
}
