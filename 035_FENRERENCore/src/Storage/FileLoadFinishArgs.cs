/*
 * Event data telling whether one named file loaded successfully.
 */
using System;

namespace FENREREN.Core.Storage
{
    class FileLoadFinishArgs : EventArgs
    {
        public bool Success { get; set; }

        public String FileName { get; set; }
    }
}
