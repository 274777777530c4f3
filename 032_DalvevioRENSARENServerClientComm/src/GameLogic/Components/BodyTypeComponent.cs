/*
 * Fixed body-type data for an entity: a numeric id, a gear path prefix, the left-hand effector
 * name, the animator body-type id and the carry anchor name. Savegames leave all of them out.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using ProtoBuf;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    public class BodyTypeComponent : IInstantiableComponent
    {
        [IgnoreInSavegame]
        public int Id { get; set; }

        [IgnoreInSavegame]
        public string GearPathPrefix { get; set; }

        [IgnoreInSavegame]
        public string EffectorHandL { get; set; }

        [IgnoreInSavegame]
        public int AnimatorBodyTypeId { get; set; }

        [IgnoreInSavegame]
        public string CarryAnchorName { get; set; }

        public object Instantiate()
        {
            // Copies all five values. The strings are immutable, so sharing them between template
            // and copy is harmless.
            return new BodyTypeComponent
            {
                GearPathPrefix = GearPathPrefix,
                EffectorHandL = EffectorHandL,
                Id = Id,
                AnimatorBodyTypeId = AnimatorBodyTypeId,
                CarryAnchorName = CarryAnchorName
            };
        }
    }
}
