/*
 * Acts as the hub of a mission scene. It exposes the entity registries, observers, selection,
 * entity system, main camera, node manager, detection system, floating texts, interaction services
 * and mission view model to the parts that use it. It also receives action start and end, entity
 * additions and the mission end, toggles user controls during AI moves, and converts map cells to
 * world coordinates.
 */
using System;
using System.Collections.Generic;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using RENSAREN.Client.Mission.ResourceLoading;
using RENSAREN.Client.ViewModels;
using RENSAREN.Client.Visualization.Agents;
using RENSAREN.Client.Visualization.FloatingTexts;
using RENSAREN.Client.Visualization.Picker;
using RENSAREN.Client.Visualization.Storyboards;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.UnityCommons.Visualization.JANCamera;

namespace RENSAREN.Client.Visualization
{
    public interface IScene : IDisposable
    {
        IVisualEntityRegistry VisualEntityRegistry { get; }
        IVisualizationObserver VisualizationObserver { get; }
        ISelection Selection { get; }
        EntitySystem EntitySystem { get; }
        IUnityCameraController MainCamera { get; }
        IGameworldStatusValueObserverCollection GameworldStatusValueObservers { get; }
        IVisualNodeManager VisualNodeManager { get; }
        IVisualDetectionSystem VisualDetectionSystem { get; }
        IEnumerable<Entity> OwnedEntites { get; }
        IIdentifiableGameObjectRegistry IdentifiableGameObjectRegistry { get; }
        bool MissionHasEnded { get; }
        IEnumerable<int> ControlledTeams { get; }
        IFloatingTextManager FloatingTextManager { get; }
        IInteractionServices InteractionServices { get; }
        IMissionViewModel MissionViewModel { get; }

        void OnActionStart(Activity activity);
        void OnActionEnd();
        void AddEntity(IGenericVisualEntity visualEntity);
        /// <summary>
        /// Takes an integer cell and returns a floating-point Vector2D, the type that
        /// IPositionConverter turns into a Vector3.
        /// </summary>
        Vector2D MapCellToWorldCoordinates(IntVector2D position);
        void OnMissionEnd();

        void DisableUserControlsDuringAIMove();
        void EnableUserControlsDuringAIMove();
    }
}
