/*
 * Steps through float values: read the current one, advance, or reset.
 */
namespace RENSAREN.Client.Mission
{
    public interface IProbabilitySequence
    {
        void Proceed();
        float CurrentValue();

        void Reset();
    }
}
