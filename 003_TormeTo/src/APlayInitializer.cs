/*
 * Keeps one APInitOb per managed thread in a static thread-safe map keyed by thread id, so each
 * thread reads back only the object it set.
 */
using System.Threading;
using TormeTo.Collections;
using PrilaVik.Generated.Intern.Client;
namespace TormeTo
{
    public class APlayInitializer
    {
        static ThreadSafeMap<long, APInitOb> InitObs = new ThreadSafeMap<long, APInitOb>();
        
        public static void SetInitializer(APInitOb ob)
        {
            long threadId = Thread.CurrentThread.ManagedThreadId;
            // Removing first makes a repeat call on the same thread replace its earlier object.
            InitObs.remove(threadId);
            InitObs.add(threadId, ob);
        }
        
        public static APInitOb GetInitializer()
        {
            long threadId = Thread.CurrentThread.ManagedThreadId;
            return InitObs.get(threadId);
        }
    }
}
