using System;

namespace Dalvevio.Matchmaking.Common.ViewModel
{
    //Модель запроса для функции Stop
    public class StopModel
    {
        /// <summary>
        /// An unsigned 64-bit number here, whereas IdentificationModel.PlayerId is a string.
        /// </summary>
        public UInt64 PlayerId { get; set; }
    }
}
