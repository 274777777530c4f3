using System.Collections.Generic;

namespace Dalvevio.Matchmaking.Common.ViewModel
{
    /// <summary>
    /// Представление данных для комбобоксов для тестовой страницы
    /// </summary>
    public class TestPageDropDownsDataModel
    {
        /// <summary>
        /// Starts with an empty list, so DataBaseGame is not null after construction.
        /// </summary>
        public TestPageDropDownsDataModel()
        {
            DataBaseGame = new List<GameDataModel>();
        }

        public List<GameDataModel> DataBaseGame { get; set; }
    }
}
