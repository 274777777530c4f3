/*
 * Implements the field-of-view system interface with an UpdateAll that does nothing.
 */
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems.FieldOfView;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems
{
    public class NullFieldOfViewSystem : IFieldOfViewSystem
    {
        public void UpdateAll()
        {

        }
    }
}
