/*
 * Base highlighter contract: initialized with a selection, able to clear, and disposable.
 */
using System;
using RENSAREN.Client.Selection;

namespace RENSAREN.Client.Visualization.Picker.Highlighting
{
	public interface IHighlighter : IDisposable
	{
        void Clear();
        void Initialize(ISelection selection);
    }
}
