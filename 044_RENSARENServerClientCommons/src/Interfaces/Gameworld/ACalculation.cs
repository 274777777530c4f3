/*
 * Base for calculations: it pairs the id and member-map serialization of ASerializableObject with
 * an ApplyTo that each subclass implements.
 */
using Dalvevio.GameLogic.Calculations;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld
{
    public abstract class ACalculation : ASerializableObject, ICalculation<ActivityParameters>
    {

        public abstract void ApplyTo(ActivityParameters activityContext);

        #region Constructors

        protected ACalculation(ulong id) : base(id)
        {
        }
        #endregion

    }
}
