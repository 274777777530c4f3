/*
 * Wraps a game entity and an inventory item view model, both supplied at construction, as a visual
 * entity. Disposing the view disposes only the view model. Visibility, DisplayName and
 * WorldPosition are never assigned in this class, so they keep their default values.
 */
using System;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Client.UserInterface.ViewModels.Inventory;
using RENSAREN.Core.Compatibility;
using RENSAREN.Core.Compatibility.Math;
using UnityEngine;

namespace RENSAREN.Client.Visualization.Agents
{
	public class InventoryItemView : IVisualInventoryItemEntity, IGenericVisualEntity, IDisposable, ISnapshotable<IGenericVisualEntitySnapshot>
	{
		public InventoryItemView(Entity entity, IInventoryItemViewModel viewModel)
		{
			ItemViewModel = viewModel;
			Entity = entity;
		}

		public void Dispose()
		{
			// The Entity reference is left as it is and still points at the same object after
			// disposal.
			ItemViewModel.Dispose();
		}

		public Entity Entity { get; private set; }

		public VisualEntityVisibility Visibility { get; private set; }

		public Vector2D LookDirection { get; set; }

		public string DisplayName { get; private set; }

		public Vector3 WorldPosition { get; private set; }

		public IGenericVisualEntitySnapshot GetSnapshot()
		{
			return null;
		}

		public void ApplySnapshot(IGenericVisualEntitySnapshot snapshot)
		{
		}

		public IInventoryItemViewModel ItemViewModel { get; private set; }
	}
}
