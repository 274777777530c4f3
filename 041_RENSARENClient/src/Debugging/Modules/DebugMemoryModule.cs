/*
 * Offers one button that takes a snapshot of memory use and passes it to the info storage under a
 * fixed key. The snapshot lists every loaded Unity object with its name, type and runtime size.
 * Four process-wide totals, tagged with the type "Code", follow the objects.
 */
namespace RENSAREN.Client.Debugging.Modules
{
    using System;
    using System.Linq;

    using UnityEngine;

    public class DebugMemoryModule : IDebugMenuModule
    {
        private readonly IInfoStorage mInfoStorage;

        public DebugMemoryModule(IInfoStorage infoStorage)
        {
            this.mInfoStorage = infoStorage;
        }

        public void Start()
        {
        }

        public void Update()
        {
        }

        public void OnWindowGui()
        {
            if (GUILayout.Button("Send memory info"))
            {
                this.SendMemoryInfo();
            }
        }

        public void OnOpen()
        {
        }

        private void SendMemoryInfo()
        {
            var objects = Resources.FindObjectsOfTypeAll<UnityEngine.Object>();

            var all = objects.Select(
                o => new MemoryInfoEntry
                {
                    Name = o.name,
                    Size = Profiler.GetRuntimeMemorySize(o),
                    Type = o.GetType().Name
                }).ToList();

            // GC.GetTotalMemory(true) forces a full collection before it measures, so pressing the
            // button can cause a pause.
            all.Add(new MemoryInfoEntry { Name = "Total Heap Size", Size = (int)GC.GetTotalMemory(true), Type = "Code" });
            all.Add(new MemoryInfoEntry { Name = "GetMonoHeapSize", Size = (int)Profiler.GetMonoHeapSize(), Type = "Code" });
            all.Add(new MemoryInfoEntry { Name = "GetMonoUsedSize", Size = (int)Profiler.GetMonoUsedSize(), Type = "Code" });
            all.Add(new MemoryInfoEntry { Name = "Profiler.usedHeapSize", Size = (int)Profiler.usedHeapSize, Type = "Code" });

            this.mInfoStorage.Store("eny_memoryusage", all);
        }
    }
}
