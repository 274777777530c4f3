/*
 * Event data carrying success and failure counts once a multi-file load finishes.
 */
using System;

namespace FENREREN.Core.Storage
{
    class AllFilesLoadFinishArgs : EventArgs
    {
        public int FileLoadSuccess { get; set; }

        public int FileLoadFail {get; set;}
    }
}
