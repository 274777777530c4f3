using System;

namespace Dalvevio.Core.Compatibility.Annotations.ReSharper
{
    /// <summary>
    /// Names the parameter of a method that holds its format string; code-analysis only.
    /// </summary>
    [AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public sealed class StringFormatMethodAttribute : Attribute
    {
        public StringFormatMethodAttribute(string formatParameterName)
        {
            FormatParameterName = formatParameterName;
        }

        public string FormatParameterName { get; private set; }
    }
}
