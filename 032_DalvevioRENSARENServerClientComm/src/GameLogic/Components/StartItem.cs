using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using ProtoBuf;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components
{
    /// <summary>
    /// An item template id and how many of it an entity or world object starts with.
    /// </summary>
    [ProtoContract]
    public class StartItem
    {
        [ProtoMember(1)]
        public int Id { get; set; }

        [ProtoMember(2)]
        public int Amount { get; set; }

        [UsedImplicitly]
        public StartItem()
        { }

        public StartItem(int id, int amount)
        {
            Id = id;
            Amount = amount;
        }

        public override string ToString()
        {
            return $"{nameof(StartItem)}(id: {Id}, amount: {Amount})";
        }
    }
}
