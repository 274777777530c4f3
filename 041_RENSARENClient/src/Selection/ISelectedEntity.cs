/*
 * Pairs a game-world Entity with its visual counterpart, lets a target visual entity be set, and
 * announces target changes through OnTargetChanged.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using RENSAREN.Client.Visualization.Agents;
using System;

namespace RENSAREN.Client.Selection
{
	public interface ISelectedEntity
	{
		event EventHandler OnTargetChanged;

		Entity Entity { get; }
		IGenericVisualEntity VisualEntity { get; }

		void SetTarget(IGenericVisualEntity visualEntity);
	}
}
