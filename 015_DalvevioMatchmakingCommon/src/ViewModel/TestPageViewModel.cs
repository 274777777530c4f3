using System;
using System.Collections.Generic;

namespace Dalvevio.Matchmaking.Common.ViewModel
{
    /// <summary>
    /// Модель представления для тестовой страницы
    /// </summary>
    public class TestPageViewModel
    {
        /// <summary>
        /// Only DataBaseGame is initialised; Requests stays null until set, and SaveTime reads as
        /// DateTime.MinValue.
        /// </summary>
        public TestPageViewModel()
        {
            DataBaseGame = new List<GameDataModel>();
        }
        public String Name { get; set; }
        /// <summary>
        /// время сохранения представления
        /// </summary>
        public DateTime SaveTime { get; set; }
        /// <summary>
        /// Запросы
        /// </summary>
        public List<RequestModel> Requests { get; set; }
        public List<GameDataModel> DataBaseGame { get; set; }
    }
}
