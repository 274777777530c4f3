/*
 * Base for XML record loaders. LoadFrom(XmlDocument) selects every node matching the record XPath,
 * converts each one through the subclass's LoadFrom(XmlNode) and passes the record to the callback
 * given at construction. Records reach the callback one at a time in selection order, and this
 * class stores none of them.
 */
using System;
using System.Xml;

namespace Dalvevio.Core.Compatibility.Loading.StaticDataLoader
{
    public abstract class ALoader<T> where T : IStaticDataRecord
    {
        private readonly Action<T> mOnNewRecord;
        private readonly string mRecordXPath;

        protected abstract T LoadFrom(XmlNode node);

        private void AddRecord(T record)
        {
            mOnNewRecord(record);
        }

        protected ALoader(Action<T> onNewRecord, string recordXPath)
        {
            mOnNewRecord = onNewRecord;
            mRecordXPath = recordXPath;
        }

        public void LoadFrom(XmlDocument document)
        {
            foreach (XmlNode recordNode in document.SelectNodes(mRecordXPath))
            {
                AddRecord(LoadFrom(recordNode));
            }
        }
    }
}
