/*
 * Base contract for visual entities. It exposes the wrapped Entity, its visibility, display name
 * and world position, and a look direction that can also be set; it must be disposable and
 * snapshotable.
 */
using System;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Core.Compatibility;
using RENSAREN.Core.Compatibility.Math;
using UnityEngine;

namespace RENSAREN.Client.Visualization.Agents
{
    public interface IGenericVisualEntity : IDisposable, ISnapshotable<IGenericVisualEntitySnapshot>
    {
        Entity Entity { get; }
        VisualEntityVisibility Visibility { get; }
        Vector2D LookDirection { get; set; }
        string DisplayName { get; }
        Vector3 WorldPosition { get; }
    }
}
