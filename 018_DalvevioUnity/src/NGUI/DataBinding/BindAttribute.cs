using System;

namespace Dalvevio.Unity.NGUI.DataBinding
{
	/// <summary>
	/// Marks a view model property as a source that views bind to.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
	public sealed class BindAttribute : Attribute
	{
	}
}
