/*
 * A probability sequence that never changes: CurrentValue always returns the constructor value,
 * and Proceed and Reset do nothing.
 */
namespace RENSAREN.Client.Mission
{
    public class ConstantProbabilitySequence : IProbabilitySequence
    {
        private readonly float mInitialProbability;

        public ConstantProbabilitySequence(float initialProbability)
        {
            mInitialProbability = initialProbability;
        }

        public void Proceed()
        {
        }

        public float CurrentValue()
        {
            return mInitialProbability;
        }

        public void Reset()
        {
        }
    }
}
