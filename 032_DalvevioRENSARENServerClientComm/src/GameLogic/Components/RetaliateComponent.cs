/*
 * Holds retaliation settings: a height-based chance table, an activity id, a status value id and a
 * list of retaliation skill ids, none of them saved.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Levelrepresentation.Serialization;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using RENSAREN.Core.Compatibility.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    public class RetaliateComponent : IInstantiableComponent
    {
        [IgnoreInSavegame]
        public HeightData<float> ChanceTable = new HeightData<float>();
        [IgnoreInSavegame]
        public int ActivityId;
        [IgnoreInSavegame]
        public int StatusValueId;
        [IgnoreInSavegame]
        public List<int> RetaliationSkillIds = new List<int>();


        public object Instantiate()
        {
            // The clone gets a new HeightData built from this chance table and a new list of the
            // skill ids, so replacing either one on the clone leaves the source alone; a null
            // RetaliationSkillIds would make ToList throw.
            return new RetaliateComponent
            {
                ChanceTable = new HeightData<float>(ChanceTable),
                ActivityId = ActivityId,
                StatusValueId = StatusValueId,
                RetaliationSkillIds = RetaliationSkillIds.ToList(),
            };
        }
    }
}
