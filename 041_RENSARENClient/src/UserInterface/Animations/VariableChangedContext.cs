/*
 * Holds an old and a new value, readable through the properties or through matching getter
 * methods.
 */
namespace RENSAREN.Client.UserInterface.Animations
{
    public class VariableChangedContext<T>
    {
        public T OldValue { get; set; }

        public T GetOldValue()
        {
            return OldValue;
        }

        public T NewValue { get; set; }

        public T GetNewValue()
        {
            return NewValue;
        }
    }
}
