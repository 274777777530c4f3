/*
 * Declares action point display data: the ActionTypes kind, observable current, maximum and rage
 * points, and Initialize, which takes an ISkillVisualEntity.
 */
#region Using Directives

using Dalvevio.Unity.NGUI.DataBinding;

using RENSAREN.Client.Visualization;

#endregion

namespace RENSAREN.Client.ViewModels
{
    public interface ICharacterSceneTypeViewModel
    {
        ActionTypes ActionPointsType { get; }
        IObservableValue<int> ActionPoints { get; }
        IObservableValue<int> MaxActionPoints { get; }
        IObservableValue<int> RagePoints { get; }

        void Initialize(ISkillVisualEntity visualEntity);
    }
}
