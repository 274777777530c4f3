/*
 * Wraps one string in a public, mutable Value field.
 */
namespace Dalvevio.RENSAREN.ServerClientCommons.Trigger
{
    public class UniqueIdentifier
    {
        public string Value = string.Empty;
    }
}
