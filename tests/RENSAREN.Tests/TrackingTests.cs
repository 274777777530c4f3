using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace RENSAREN.Tests
{
    public class TrackingTests
    {
        // The device's storage folder, as the SDK's user gives it (IStorageSettings is internal).
        public class StoragePath : DispatchProxy
        {
            public static string Path;
            protected override object Invoke(MethodInfo method, object[] args) { return Path; }
        }

        private static void Ignore(object sender, EventArgs args) { }

        /// <summary>
        /// The tracking SDK's user profile cache, saved to its file (JSON compressed with LZF), is
        /// found under its key again when a later session loads the cache folder.
        /// </summary>
        [Fact]
        public void TheUserProfileCacheComesBackFromItsFileUnderItsKey()
        {
            // The SDK's storage classes are internal to the client, so they are reached by name.
            Assembly client = typeof(FENREREN.FENRERENMain).Assembly;
            Type storage = client.GetType("FENREREN.Core.Storage.StorageManager");
            Func<object, string, object[], object> call = (o, name, args) => (o as Type ?? o.GetType()).GetMethod(name).Invoke(o is Type ? null : o, args);
            StoragePath.Path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            storage.GetProperty("Settings").SetValue(null, DispatchProxy.Create(client.GetType("FENREREN.Core.Storage.IStorageSettings"), typeof(StoragePath)));
            object saved = call(storage, "AddFileCache", new object[] { "USER_PROFILE_STORAGE_KEY" });
            call(saved, "SetString", new object[] { "anonymous_id", "a1b2" });
            Directory.CreateDirectory(StoragePath.Path + "/.fenreren/cache");
            Assert.True((bool)call(saved, "SaveSync", null));

            // A later session: no cache in memory, and a load handler subscribed as loading needs.
            object manager = storage.GetProperty("Instance").GetValue(null);
            storage.GetProperty("FileCache").SetValue(null, Activator.CreateInstance(storage.GetProperty("FileCache").PropertyType));
            foreach (string invoker in new[] { "OnFileFinishInvoker", "OnLoadFinishInvoker" })
            {
                FieldInfo field = storage.GetField(invoker, BindingFlags.Instance | BindingFlags.NonPublic);
                field.SetValue(manager, Delegate.CreateDelegate(field.FieldType, typeof(TrackingTests).GetMethod("Ignore", BindingFlags.Static | BindingFlags.NonPublic)));
            }
            call(manager, "LoadFileCachesToMemory", null);

            object loaded = call(storage, "GetFileCache", new object[] { "USER_PROFILE_STORAGE_KEY" });
            Assert.Equal("a1b2", call(loaded, "GetString", new object[] { "anonymous_id" }));
            Directory.Delete(StoragePath.Path, true);
        }
    }
}
