/*
 * Stored entity that marks a time span between the From and Till date-times.
 */
using System;
using Dalvevio.Core.Compatibility;

namespace Dalvevio.Shop.Shared.DataTransferObjects
{
    public class TimeIntervalDto : AStandardEntity
    {
        public DateTime From { get; set; }

        public DateTime Till { get; set; }
    }
}
