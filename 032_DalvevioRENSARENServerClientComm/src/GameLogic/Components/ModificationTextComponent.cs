/*
 * Holds a list of text lines plus bonus and rage flags, none of them saved; Instantiate copies all
 * three into the new instance.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using ProtoBuf;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    [ProtoContract]
    public class ModificationTextComponent : IInstantiableComponent
    {
        [IgnoreInSavegame]
        public bool IsBonus { get; set; }

        [IgnoreInSavegame]
        public bool IsRage { get; set; }

        [IgnoreInSavegame]
        public List<string> Text { get; set; } = new List<string>();

        public object Instantiate()
        {
            return new ModificationTextComponent()
            {
                Text = Text != null ? Text.ToList() : new List<string>(),
                IsBonus = IsBonus,
                IsRage = IsRage
            };
        }
    }
}
