/*
 * Runs a complete load. A fresh DataStorage and LoadingSystem are built for each LoadData call,
 * and the LoadingSystem is given the data root and LoadXml. The subclass then registers types, the
 * system loads, and the filled storage is wrapped into the subclass's typed result.
 */
using System.Xml;

namespace Dalvevio.Core.Compatibility.Loading.StaticDataLoader
{
    public abstract class ALoaderFacade<T>
    {
        private readonly string mDataRootPath;

        protected ALoaderFacade(string dataRootPath)
        {
            mDataRootPath = dataRootPath;
        }

        protected abstract XmlDocument LoadXml(string path);

        protected abstract void RegisterAdditionalTypes(ILoadableTypeRegistry loadableTypeRegistry);
        protected abstract T WrapUntypedDataAccess(IDataAccess dataAccess);
        protected abstract void RegisterStandardTypes(ILoadableTypeRegistry loadingSystem);

        public T LoadData()
        {
            var dataStorage = new DataStorage();
            var loadingSystem = new LoadingSystem(dataStorage, mDataRootPath, LoadXml);
            // Standard types are registered before additional ones, and both must be registered
            // before Load runs.
            RegisterStandardTypes(loadingSystem);
            RegisterAdditionalTypes(loadingSystem);
            loadingSystem.Load();
            return WrapUntypedDataAccess(dataStorage);
        }
    }

}
