/*
 * Loads static data on a background worker. An "index" file maps each group key to a list of
 * files, each file is deserialized with FullSerializer on the thread pool, and its contents are
 * merged into that key's Composite in LoadedData. TaskList queues every file and starts one task
 * per processor stream, and each finished task schedules the next queued file on its own stream.
 * The finishing task sets an event that releases the waiting worker. Because LoadStaticData
 * catches and logs its own exceptions, the BeginLoading callback runs even after a failed load.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading;
using Dalvevio.Core.Compatibility;
using FullSerializer;
using RENSAREN.Core.Compatibility.Logging;

namespace Dalvevio.RENSAREN.ServerClientCommons {
    public class ParallelStaticDataLoader {

        /// <summary>
        /// All keys are created on the worker thread before any task starts, so tasks only look up
        /// existing entries, and they add components under mLock.
        /// </summary>
        public Dictionary<string, IComposite> LoadedData { get; } = new Dictionary<string, IComposite>();

        private readonly Func<string, string> mFileLoadFunction;
        private readonly string mBasePath;
        private readonly object mLock = new object();
        /// <summary>
        /// Thread-local slot holding one fsSerializer per thread, so concurrent deserializations on
        /// different pool threads each use their own serializer.
        /// </summary>
        private readonly LocalDataStoreSlot mSerializerSlot;
        private BackgroundWorker mBackgroundWorker;


        public ParallelStaticDataLoader( Func<string, string> fileLoadFunction ) {
            mFileLoadFunction = fileLoadFunction;
            mBasePath = "StaticData/";
            mSerializerSlot = Thread.AllocateDataSlot();
        }


        /// <summary>
        /// Returns at once. Loading runs on the worker thread, and callback is invoked from
        /// RunWorkerCompleted once LoadStaticData returns.
        /// </summary>
        public void BeginLoading( Action callback ) {
            mBackgroundWorker = new BackgroundWorker();
            mBackgroundWorker.DoWork += LoadStaticData;
            mBackgroundWorker.RunWorkerCompleted += ( o, args ) => WorkerCompleted(o, args, callback);
            mBackgroundWorker.RunWorkerAsync();
        }


        private void WorkerCompleted( object sender, RunWorkerCompletedEventArgs e, Action callback ) {
            callback?.Invoke();
        }


        private void LoadStaticData( object sender, DoWorkEventArgs doWorkEventArgs ) {
            try {
                var sw = new Stopwatch();
                sw.Start();

                // Each entry maps a key to the file names whose contents are merged into that
                // key's Composite.
                var index = Load<Dictionary<string, string[]>>( "index" );

                var tasks = new TaskList( LoadFromTask );

                foreach( var kvp in index ) {
                    // Every key gets its Composite before scheduling begins, and a key listed with
                    // no files keeps an empty Composite.
                    LoadedData[ kvp.Key ] = new Composite();

                    foreach( var file in kvp.Value ) {
                        tasks.Add( new LoadTask( kvp.Key, file ) );
                    }
                }

                var maxProcessors = Environment.ProcessorCount;

                Logger.Default.Info( $"{nameof(ParallelStaticDataLoader)}.{nameof(LoadStaticData)}(): Processors {maxProcessors}" );

                // Caps the pool at one worker and one I/O thread per processor. The loop then
                // starts stream i with one task each, and each stream chains its own follow-up
                // tasks.
                ThreadPool.SetMaxThreads( maxProcessors, maxProcessors );
                for( var i = 0; i < maxProcessors; i++ ) {
                    tasks.ScheduleNext( i );
                }

                tasks.WaitForFinish();

                sw.Stop();

                Logger.Default.Info( $"{nameof(ParallelStaticDataLoader)}.{nameof(LoadStaticData)}(): Data loaded in {sw.Elapsed}" );
            }
            catch( Exception ex ) {
                Logger.Default.Error( $"{nameof(ParallelStaticDataLoader)}.{nameof(LoadStaticData)}():\n{ex}" );
            }
        }


        /// <summary>
        /// Runs on a pool thread and deserializes as object, so a file may hold either a Composite,
        /// whose parts are added one by one, or a single component. The finally block reports
        /// completion even when a file fails, so its stream continues and the counter still falls.
        /// </summary>
        private void LoadFromTask( object state ) {
            var loadTask = (LoadTask)state;

            try {
                var data = Load<object>( loadTask.File );
                var index = LoadedData[ loadTask.Index ];

                lock( mLock ) {
                    if( data is Composite ) {
                        foreach( var component in (Composite)data ) {
                            index.AddComponent( component );
                        }
                    }
                    else {
                        index.AddComponent( data );
                    }
                }
            }
            catch( Exception ex ) {
                Logger.Default.Error( $"{nameof(ParallelStaticDataLoader)}.{nameof(LoadFromTask)}():\n{ex}" );
            }
            finally {
                loadTask.TaskList.TaskFinished( loadTask );
            }
        }


        /// <summary>
        /// Reuses the calling thread's serializer from the slot and creates it on first use.
        /// AssertSuccess throws on a failed deserialization, which both callers catch and log.
        /// </summary>
        private T Load<T>( string file ) {
            var dataAsString = mFileLoadFunction( $"{mBasePath}/{file}" );
            var serializer = (fsSerializer)Thread.GetData( mSerializerSlot );
            if( serializer == null ) {
                serializer = new fsSerializer();
                Thread.SetData( mSerializerSlot, serializer );
            }
            var data = fsJsonParser.Parse( dataAsString );
            object resultObj = null;
            serializer.TryDeserialize( data, typeof (T), ref resultObj ).AssertSuccess();

            return (T)resultObj;
        }

        /// <summary>
        /// Work queue shared by all streams. Add runs only on the loading thread before scheduling
        /// starts, so it takes no lock, while ScheduleNext locks against concurrent dequeues from
        /// pool threads.
        /// </summary>
        class TaskList {
            private readonly ManualResetEvent mFinishedLoading = new ManualResetEvent( false );
            private readonly WaitCallback mTaskAction;
            private readonly Queue<LoadTask> mTasks = new Queue<LoadTask>( 700 );
            private readonly object mLock = new object();
            private int mTasksToComplete;

            public TaskList( WaitCallback taskAction ) {
                mTaskAction = taskAction;
            }

            public void Add( LoadTask task ) {
                task.TaskList = this;
                mTasks.Enqueue( task );
                mTasksToComplete++;
            }

            public void ScheduleNext( int i ) {
                lock( mLock ) {
                    if( mTasks.Count > 0 ) {
                        var task = mTasks.Dequeue();
                        task.TaskStreamIndex = i;
                        ThreadPool.QueueUserWorkItem( mTaskAction, task );
                    }
                }
            }

            /// <summary>
            /// Decrements atomically. Only the task that brings the count to zero sets the event,
            /// and every other task pulls the next file into its own stream. With 3 files and 2
            /// streams, if file 1 finishes first, stream 0 takes file 3, and whichever finishes
            /// last signals.
            /// </summary>
            public void TaskFinished( LoadTask task ) {
                if( Interlocked.Decrement( ref mTasksToComplete ) <= 0 ) {
                    mFinishedLoading.Set();
                    return;
                }

                ScheduleNext( task.TaskStreamIndex );
            }

            public void WaitForFinish() {
                mFinishedLoading.WaitOne();
            }
        }

        class LoadTask {
            public LoadTask( string index, string file ) {
                Index = index;
                File = file;
            }

            public string Index { get; }
            public string File { get; }
            public TaskList TaskList { get; set; }
            /// <summary>
            /// Passed back to ScheduleNext by TaskFinished, so a task's successor runs under the
            /// same stream index.
            /// </summary>
            public int TaskStreamIndex { get; set; }
        }
    }
}
