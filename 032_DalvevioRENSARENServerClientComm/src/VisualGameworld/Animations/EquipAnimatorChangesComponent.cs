/*
 * Holds two lists of animator changes, OnEquip and OnUnEquip. Instantiate gives the copy its own
 * lists, built with ToList, but the change objects inside those lists are shared with the source.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using RENSAREN.Core.Compatibility.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.VisualGameworld.Animations {
	public class EquipAnimatorChangesComponent : IInstantiableComponent {
		public object Instantiate() {
			return new EquipAnimatorChangesComponent {
				OnEquip = OnEquip.ToList(),
				OnUnEquip = OnUnEquip.ToList()
			};
		}

		[IgnoreInSavegame]
		public List<IAnimatorChange> OnEquip { get; set; } = new List<IAnimatorChange>();

		[IgnoreInSavegame]
		public List<IAnimatorChange> OnUnEquip { get; set; } = new List<IAnimatorChange>();

	}

}
