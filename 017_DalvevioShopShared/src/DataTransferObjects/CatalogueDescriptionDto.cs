/*
 * Named catalogue summary with an open flag, the next opening and closing times, and the last
 * modification time.
 */
using System;
using Dalvevio.Core.Compatibility;

namespace Dalvevio.Shop.Shared.DataTransferObjects
{
    public class CatalogueDescriptionDto : ANamedEntity
    {
        public bool IsOpen { get; set; }

        public DateTime NextOpen { get; set; }

        public DateTime NextClosed { get; set; }

        public DateTime LastModified { get; set; }
    }
}
