/*
 * Declares a generic delegate that takes five inputs and returns a TResult.
 */
namespace Dalvevio.Unity.NGUI.DataBinding
{
	public delegate TResult Func<TInput1, TInput2, TInput3, TInput4, TInput5, TResult>(TInput1 input1, TInput2 input2, TInput3 input3, TInput4 input4, TInput5 input5);
}
