/*
 * Operators for comparing against a threshold: greater or equal, equal, or smaller or equal.
 */
namespace RENSAREN.UnityCommons.Gameplay {
    public enum TresholdComparisonOperator {
        GreatherOrEqual,
        Equal,
        SmallerOrEqual,
    }
}
