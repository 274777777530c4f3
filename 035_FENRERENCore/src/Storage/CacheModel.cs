namespace FENREREN.Core.Storage
{
    /// <summary>
    /// One entry of a file cache: the value and its type name (ConfigurationUtils.STRING ...). In
    /// the cache file an entry is the JSON object {"type": ..., "value": ...}.
    /// </summary>
    internal class CacheModel
    {
        public string type;
        public object value;

        public CacheModel()
        {
        }

        internal CacheModel(string type, object value)
        {
            this.type = type;
            this.value = value;
        }
    }
}
