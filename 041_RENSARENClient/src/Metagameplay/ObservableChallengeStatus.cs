using Dalvevio.Unity.NGUI.DataBinding;
using RENSAREN.Client.Interfaces.Metagameplay;

namespace RENSAREN.Client.Metagameplay
{
    /// <summary>
    /// The status of a challenge request, from Open to its final state. ValueChanged fires only when
    /// another status is set.
    /// </summary>
    public class ObservableChallengeStatus : ObservableVariable<ChallengeStatus>
    {
        public ObservableChallengeStatus(ChallengeStatus value) : base(value)
        {
        }
    }
}
