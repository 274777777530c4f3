/*
 * Holds an entity and, once Initialize runs, its inventory view model; the rest of the
 * visual-entity and snapshot contracts does nothing.
 */
using System;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Client.UserInterface.ViewModels.Inventory;
using RENSAREN.Core.Compatibility;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.UnityCommons.Animation;
using UnityEngine;

namespace RENSAREN.Client.Visualization.Agents
{
  public class MultiLootView : IInventoryVisualEntity, IGenericVisualEntity, IDisposable, ISnapshotable<IGenericVisualEntitySnapshot>
  {
    public void Dispose()
    {
    }

    public MultiLootView(Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities.Entity entity) => this.Entity = entity;

    public void Initialize(IInventoryViewModel viewModel) => this.InventoryViewModel = viewModel;

    public Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities.Entity Entity { get; }

    public VisualEntityVisibility Visibility { get; }

    public Vector2D LookDirection { get; set; }

    public string DisplayName { get; }

    public Vector3 WorldPosition { get; }

    /// <summary>
    /// GetSnapshot always returns null and ApplySnapshot ignores its argument, so no state survives
    /// a snapshot. Visibility, DisplayName and WorldPosition are never assigned and keep their type
    /// defaults.
    /// </summary>
    public IGenericVisualEntitySnapshot GetSnapshot() => null;

    public void ApplySnapshot(IGenericVisualEntitySnapshot snapshot)
    {
    }

    public IInventoryViewModel InventoryViewModel { get; private set; }
  }
}
