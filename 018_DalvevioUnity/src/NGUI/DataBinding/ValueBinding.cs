/*
 * A value binding whose converter is the identity, passing each observed value unchanged to the
 * setter.
 */
namespace Dalvevio.Unity.NGUI.DataBinding
{
	public class ValueBinding<T> : ConvertedValueBinding<T, T>
	{
		public ValueBinding(IObservableValue<T> value, System.Action<T> setter)
			: base(value, v => v, setter)
		{
		}
	}
}
