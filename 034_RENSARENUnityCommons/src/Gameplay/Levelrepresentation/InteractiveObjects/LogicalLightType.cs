/*
 * Light kinds known to the logic: spot, point or unsupported.
 */
namespace RENSAREN.UnityCommons.Gameplay.Levelrepresentation.InteractiveObjects {
    public enum LogicalLightType {
        SpotLight,
        PointLight,
        Unsupported
    }
}
