/*
 * Console command that turns on fog of war for the running mission. Parse picks which
 * field-of-view calculator to use and defaults to the field-of-view system. Execute installs that
 * calculator on the gameworld instance and sizes the main camera's field-of-view renderer to the
 * runtime grid. It then registers an own-field-of-view visualization on the mission and recomputes
 * all fields of view inside a VisualizationUnitPublisher scope. The command stops with an error
 * before changing anything if no renderer is active.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Skills;
using RENSAREN.Client.Commands.Contexts;
using RENSAREN.Client.Gameplay.FieldOfVision;
using RENSAREN.Client.Mission;
using RENSAREN.Client.Visualization;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.Core.Compatibility.Math;
using System;
using Logger = RENSAREN.Core.Compatibility.Logging.Logger;

namespace RENSAREN.Client.Commands
{
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    public class EnableFogOfWarCommand : RENSAREN.Core.Compatibility.CommandProcessing.ACommand
    {
        /// <summary>
        /// Calculator choice from Parse. Its field default is Raycasts, the first enum member, but
        /// Parse with no arguments sets FieldOfViewSystem.
        /// </summary>
        private FieldOfViewType mFieldOfViewType;

        public override void Execute(RENSAREN.Core.Compatibility.CommandProcessing.ICommandContext context)
        {
            // The cast requires the context to be a CampaignCommandContext; any other context
            // type throws.
            var unityClientContext = (CampaignCommandContext) context;
            IMissionInstance mission = unityClientContext.Mission;

            var visualizationContext = mission.InteractionServices.MainCameraController.FieldOfViewRenderer;

            // This check comes before any change, so a missing renderer leaves the calculator and
            // the visualization list untouched.
            if (visualizationContext == null)
            {
                Logger.Default.Error(
                    $"{nameof(EnableFogOfWarCommand)}: couldn't enable FogOfWar because no field of view renderer is active");
                return;
            }

            IRuntimeGrid grid = mission.GameworldInstance.RuntimeGrid;
            switch (mFieldOfViewType)
            {
                case FieldOfViewType.Raycasts:
                {
                    mission.GameworldInstance.FovCalculator = new FieldOfVisionRaycasts(grid);
                    break;
                }
                case FieldOfViewType.FieldOfViewSystem:
                {
                    // The gameworld's FieldOfView object is used only if it also implements
                    // IFieldOfViewCalculator; otherwise the current FovCalculator stays in place.
                    var customCalculator = mission.GameworldInstance.FieldOfView as IFieldOfViewCalculator;
                    if (customCalculator != null)
                    {
                        mission.GameworldInstance.FovCalculator = customCalculator;
                    }

                    break;
                }
            }

            IntVector2D gridDimensions = grid.Dimensions;
            // The renderer takes the grid's size directly; for example, a 64 by 48 grid gives
            // SetGridSize(64, 48, instance).
            visualizationContext.SetGridSize(gridDimensions.X, gridDimensions.Y, mission.GameworldInstance);

            var fieldOfViewVisualization = new OwnFieldOfViewVisualization(grid,
                                                                           new UnityFoVPlaceholderFactory(
                                                                               visualizationContext));
            // Each execution adds a new visualization to the mission's list; nothing here looks
            // for one that is already there.
            mission.FieldOfViewVisualizations.Add(fieldOfViewVisualization);

            using (new VisualizationUnitPublisher(mission.GameworldInstance))
            {
                // The publisher is disposed by the using block right after every field of view has
                // been recomputed.
                mission.GameworldInstance.FieldOfView.UpdateAll();
            }
        }

        public override bool Parse(string[] arguments)
        {
            // Zero or one argument is allowed: none selects FieldOfViewSystem, and one must name
            // an enum member.
            if (arguments.Length > 1)
            {
                Logger.Default.Error($"{nameof(EnableFogOfWarCommand)}: Incorrect number of parameters");
                return false;
            }

            if (arguments.Length == 1)
            {
                try
                {
                    // Enum.Parse is case-sensitive here and also accepts numbers, so 'Raycasts' or
                    // '0' work. A number outside the enum, such as '7', parses too and then
                    // matches no case in Execute, leaving the calculator as it was. An unknown
                    // name throws, and the exception is logged.
                    mFieldOfViewType = (FieldOfViewType) Enum.Parse(typeof(FieldOfViewType), arguments[0]);
                    return true;
                }
                catch (Exception ex)
                {
                    Logger.Default.Error($"{nameof(EnableFogOfWarCommand)}: {ex}");
                    return false;
                }
            }

            mFieldOfViewType = FieldOfViewType.FieldOfViewSystem;
            return true;
        }

        public override string GetUsage()
        {
            return $"{nameof(EnableFogOfWarCommand)}: Enables the fog of war";
        }

        [UsedImplicitly]
        internal enum FieldOfViewType
        {
            Raycasts,
            FieldOfViewSystem
        }
    }
}
