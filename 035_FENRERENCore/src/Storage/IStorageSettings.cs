namespace FENREREN.Core.Storage
{
    /// <summary>
    /// Where StorageManager keeps its files: the caches go to &lt;storagePath&gt;/.fenreren/cache/.
    /// </summary>
    internal interface IStorageSettings
    {
        string storagePath { get; }
    }
}
