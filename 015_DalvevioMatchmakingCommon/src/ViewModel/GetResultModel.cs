using System;
using System.Collections.Generic;
using Dalvevio.Matchmaking.Common.Model;

namespace Dalvevio.Matchmaking.Common.ViewModel
{
    /// <summary>
    /// Нужна для вычитывания результата обработки запроса
    /// Содержит:
    ///     Параметры
    ///     Идентификаторы найденных игроков
    ///     Статус найденного матча
    /// </summary>
    [Obsolete("Use DTO.PollResultResponse")]
    public class GetResultModel
    {
        //Код возврата
        public Int32 StatusCode { get; set; }
        /// <summary>
        /// Readable status text that goes with StatusCode.
        /// </summary>
        public String Status { get; set; }
        /// <summary>
        /// Параметры
        /// </summary>
        public List<ParameterModel> MatchParameters { get; set; }
        /// <summary>
        /// Идентификаторы найденных игроков
        /// </summary>
        public List<List<String>> TeamPlayerIds { get; set; }
        /// <summary>
        /// идентификатор матча в матчмейкинге
        /// </summary>
        public string MatchIdentifier { get; set; }
        
        /// <summary>
        /// Both lists start empty, so a result with nothing found still has empty collections
        /// rather than null.
        /// </summary>
        public GetResultModel()
        {
            this.MatchParameters = new List<ParameterModel>();
            // Nested list: one inner list of player ids per team.
            this.TeamPlayerIds = new List<List<String>>();
        }
        /// <summary>
        /// Only the status is set; MatchParameters and TeamPlayerIds stay null with this
        /// constructor.
        /// </summary>
        public GetResultModel(Int32 statusCode, String status)
        {
            this.Status = status;
            this.StatusCode = statusCode;
        }
    }
}
