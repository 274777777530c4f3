/*
 * Disposable entry point for visualization. It starts against a mission instance, accepts enqueued
 * visualization items, and exposes the visual entity factory and the debug visualization flags.
 */
using System;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Visualization;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Client.Mission;
namespace RENSAREN.Client.Visualization
{
	public interface IVisualizationManager : IDisposable
	{
		void Start( IMissionInstance missionInstance );
		void EnqueueVisualizationItem( IVisualizationItem visItem );
		IVisualEntityFactory VisualEntityFactory { get; }
		DebugVisualizationFlags VisualizationFlags { get; }
	}
}
