using System;
using Dalvevio.Matchmaking.Common.Enums;

namespace Dalvevio.Matchmaking.Common.ViewModel
{
    /// <summary>
    /// Модель для идентификации запроса/матча/игрока
    /// 
    /// Доступно два варинта идентификации игры (выбор конкретного варианта определяется конфигурацией системы):
    /// либо по индексу (GameIndex), либо по имени (GameName), для различных подмножеств запросов могут быть разные варианты
    /// Вариант определения игры по имени (GameName) указан первым как более приоритетный
    /// </summary>
    public class IdentificationModel
    {
        /// <summary>
        /// Имя игры
        /// </summary>
        public String GameName { get; set; }
        /// <summary>
        /// Unique identifier of the game
        /// </summary>
        public Int32? GameId { get; set; }
        /// <summary>
        /// Индекс игры
        /// </summary>
        public Int32? GameIndex { get; set; }
        /// <summary>
        /// Идентификатор игрока
        /// </summary>
        public String PlayerId { get; set; }
    }
}
