namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Map
{
    public partial class LineOfSightEvaluator_Fov : ILineOfSightEvaluator_Fov
    {
    }
}
