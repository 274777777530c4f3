/*
 * Identification plus an optional approval flag.
 */
using System;

namespace Dalvevio.Matchmaking.Common.ViewModel
{
    public class SendApproveModel : IdentificationModel
    {
        public Boolean? IsApproved { get; set; }
    }
}
