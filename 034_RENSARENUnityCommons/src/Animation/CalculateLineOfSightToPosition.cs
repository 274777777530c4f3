/*
 * Declares a delegate that takes a target grid cell as an IntVector2D and returns an
 * ILineOfSightResult; IUnityEntityController.InitializeLogic receives one, so the line-of-sight
 * calculation is supplied from outside the controller.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map;
using RENSAREN.Core.Compatibility.Math;

namespace RENSAREN.UnityCommons.Animation {
    public delegate ILineOfSightResult CalculateLineOfSightToPosition(IntVector2D targetPosition);
}
