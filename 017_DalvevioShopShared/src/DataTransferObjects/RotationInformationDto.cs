/*
 * Rotation state holding the current and previous entries, when the last switch happened, and when
 * the next switch happens, or null if that is not given.
 */
using System;
using System.Collections.Generic;

namespace Dalvevio.Shop.Shared.DataTransferObjects
{
    public class RotationInformationDto
    {
        public List<CatalogueEntryDto> CurrentItems { get; set; }

        public List<CatalogueEntryDto> LastItems { get; set; }

        public DateTime TimeStampOfLastSwitch { get; set; }

        public DateTime? TimeStampOfNextSwitch { get; set; }
    }
}
