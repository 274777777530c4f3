/*
 * Kinds of entity an event can target: global, account or character.
 */
namespace Dalvevio.DataMining.Interfaces.Statistics
{
    public enum DataMiningEntityType
    {
        Global = 0,
        Account = 1,
        Character = 2,
    }
}
