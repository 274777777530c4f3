namespace Dalvevio.Matchmaking.Common.ViewModel
{
    //Использована для операций, которые должны отдать пустую модель
    public class EmptyDataModel
    {
    }
}
