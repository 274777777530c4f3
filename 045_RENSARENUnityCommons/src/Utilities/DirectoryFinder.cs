/*
 * Walks up the parent chain from the working directory to the first folder holding All.sln and
 * returns its full path.
 */
using System;
using System.IO;

namespace RENSAREN.UnityCommons.Utilities
{
    public class DirectoryFinder
    {
        public static String GetSolutionPath()
        {
            DirectoryInfo current = new DirectoryInfo(".");
            var original = current;
            while (current != null) {
                if (current.GetFiles("All.sln").Length > 0) {
                    return current.FullName;
                }
                current = current.Parent;
            }

            // If no ancestor holds the file, the working directory's full path is returned
            // instead.
            return original.FullName;
        }
    }
}
