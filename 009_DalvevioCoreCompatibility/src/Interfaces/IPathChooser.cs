/*
 * Obsolete path picker: ChoosePath starts from an old path and returns a bool, and the chosen path
 * is read from ChosenPath.
 */
namespace Dalvevio.Core.Compatibility.Interfaces {
    using System;

    [Obsolete("Used by DevBoost only")]
    public interface IPathChooser {
        bool ChoosePath(string oldPath);
        string ChosenPath { get; }
    }
}
