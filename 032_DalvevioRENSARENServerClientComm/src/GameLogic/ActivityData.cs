/*
 * Holds a set of Activity objects, which ActivityDataConverter reads and writes as a flat list.
 */
using FullSerializer;
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.GameLogic.Framework;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic
{
    [fsObject(Converter = typeof (ActivityDataConverter))]
    public class ActivityData : ADictionaryContainerOfIdentifiables<Activity>
    {
        [UsedImplicitly]
        public ActivityData()
        {
        }
    }
}
