/*
 * Yields 1/n, where n starts at 1, each Proceed increments it, and Reset sets it back to 1.
 * Constructed with 0.3, CurrentValue gives 0.3, then 0.5, then about 0.333.
 */
namespace RENSAREN.Client.Mission
{
    public class InverseProbabilitySequence : IProbabilitySequence
    {
        private int mCurrentStep;
        private float mInitialProbability;

        public InverseProbabilitySequence(float initialProbability)
        {
            mCurrentStep = 1;
            mInitialProbability = initialProbability;
        }

        public void Proceed()
        {
            ++mCurrentStep;
            mInitialProbability = 1.0f / mCurrentStep;
        }

        public float CurrentValue()
        {
            return mInitialProbability;
        }

        public void Reset()
        {
            mCurrentStep = 1;
            // After Reset the value is 1.0, not the constructor value.
            mInitialProbability = 1.0f / mCurrentStep;
        }
    }
}
