/*
 * Describes a call to a named component function carrying one untyped value.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Calculations
{
    public interface IIdentifiableComponentFunctionCall
    {
        string Function { get; }
        object Value { get; }
    }
}
