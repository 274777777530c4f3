/*
 * Takes the language from a directory listing. CurrentLanguage and DefaultLanguage both read
 * mBasePath on every access and return the first file's name without its last four characters; for
 * example, "English.csv" gives "English". An empty directory throws DataException, and which file
 * comes first depends on the order GetFiles returns.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using RENSAREN.Client.Interfaces.Localization;

namespace RENSAREN.Client.Localization
{
    public class SteamLocalizationChooser : ILocalizationChooser
    {
        private readonly string mBasePath;

        public SteamLocalizationChooser(string basePath)
        {
            mBasePath = basePath;
        }

        public string CurrentLanguage
        {
            get { return FetchFirstLanguage(); }
        }

        public string DefaultLanguage
        {
            get { return FetchFirstLanguage(); }
        }

        public string FetchFirstLanguage()
        {
            FileInfo[] files = new DirectoryInfo(mBasePath).GetFiles();
            if (!files.Any())
            {
                throw new DataException(String.Format("No language files found in path {0}", mBasePath));
            }
            return GetNameWithoutExtension(files.First().Name);
        }

        private static string GetNameWithoutExtension(string name)
        {
            // Assumes a four-character extension such as ".csv". A name shorter than four
            // characters makes Substring throw ArgumentOutOfRangeException.
            return name.Substring(0, name.Length - 4);
        }
    }
}
