/*
 * Wraps the file-based savegame storage so that each operation completes only after a delay
 * measured against the application's Time. It can also inject one-shot read or write failures
 * through static flags. Each public operation creates its own promise and schedules a coroutine on
 * the platform's Application through Delay. Once the time has passed, the coroutine runs the base
 * file operation and forwards its outcome into that promise. The flags are static, so setting one
 * affects the next matching call on any instance.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Dalvevio.Core.Compatibility.Promises;

namespace Dalvevio.Platform
{
    public class FakeSlowFileSavegameStorage : FileSavegameStorage
    {
        /// <summary>
        /// Each flag is consumed by a single call: Read or Write resets it to false when it fires.
        /// </summary>
        public static  bool FAKE_READ_ERROR                = false;
        public static  bool FAKE_WRITE_CORRUPTED_ERROR     = false;
        public static  bool FAKE_WRITE_OUT_OF_STORAGE_ERROR = false;

        /// <summary>
        /// Its Application runs the delay coroutines and supplies the clock, so it must be set
        /// before any operation is called.
        /// </summary>
        private readonly IPlatform mPlatform;

        public FakeSlowFileSavegameStorage(IPlatform platform, string basePath, string extension = "jars") :
            base(basePath, extension)
        {
            mPlatform = platform;
        }

        public override IPromise<Nothing> Instantiate()
        {
            Promise<Nothing> promise = new Promise<Nothing>();
            // Waits 2 time units before the base call; the base result is forwarded into the
            // promise that was returned straight away.
            Delay(() => base.Instantiate().ForwardTo(promise), 2);
            return promise;
        }

        public override IPromise<Nothing> InitializeUserStorage()
        {
            Promise<Nothing> promise = new Promise<Nothing>();
            Delay(() => base.InitializeUserStorage().ForwardTo(promise), 2);
            return promise;
        }

        public override IPromise<IEnumerable<string>> GetAvailableSavegames()
        {
            Promise<IEnumerable<string>> promise = new Promise<IEnumerable<string>>();
            Delay(() => base.GetAvailableSavegames().ForwardTo(promise), 1);
            return promise;
        }

        public override IPromise<Stream>
            Read(string path, string customExtension = null, StorageOperationFlags operationFlags = StorageOperationFlags.None)
        {
            Promise<Stream> promise = new Promise<Stream>();
            if (FAKE_READ_ERROR)
            {
                FAKE_READ_ERROR = false;
                // Fails with a bare Exception after half a unit, without touching any file.
                Delay(() => promise.Set(new System.Exception()), 0.5f);
            }
            else
            {
                Delay(() => base.Read(path, customExtension, operationFlags).ForwardTo(promise), 0.5f);
            }

            return promise;
        }

        public override IPromise<Nothing> Write(StorageParams parameter, MemoryStream data, StorageOperationFlags operationFlags = StorageOperationFlags.None)
        {
            Promise<Nothing> promise = new Promise<Nothing>();
            // Snapshot of the caller's bytes taken at call time, so changes to data or its
            // disposal during the delay do not affect what is written.
            MemoryStream copy = new MemoryStream(data.ToArray());
            // Corrupted is checked first: with both flags set, this write fails as corrupted and
            // the out-of-storage flag stays set for the next write.
            if (FAKE_WRITE_CORRUPTED_ERROR)
            {
                FAKE_WRITE_CORRUPTED_ERROR = false;
                Delay(() => promise.Set(new PlatformException(PlatformError.StorageCorrupted)), 0.5f);
            }
            else if (FAKE_WRITE_OUT_OF_STORAGE_ERROR)
            {
                FAKE_WRITE_OUT_OF_STORAGE_ERROR = false;
                Delay(() => promise.Set(new PlatformException(PlatformError.StorageOutOfStorage)), 0.5f);
            }
            else
            {
                // The copy is disposed once the base write finishes, on success and on error
                // alike, before the outer promise is settled.
                Delay(() =>
                {
                    base.Write(parameter, copy, operationFlags)
                        .Then(action =>
                        {
                            copy.Dispose();
                            promise.Set(action.Value);
                        })
                        .OnError(action =>
                        {
                            copy.Dispose();
                            promise.Set(action.Value);
                        });
                }, 0.5f);
            }

            return promise;
        }

        public override IPromise<Nothing> Delete(string path, string customExtension = null)
        {
            Promise<Nothing> promise = new Promise<Nothing>();
            // Deletes wait the longest, 3 units.
            Delay(() => base.Delete(path, customExtension).ForwardTo(promise), 3);
            return promise;
        }

        /// <summary>
        /// The default of 1 unit applies only when no delay is passed; every caller here passes its
        /// own.
        /// </summary>
        private void Delay(System.Action action, float delay = 1f)
        {
            mPlatform.Application.StartCoroutine(StartCoroutine(action, delay));
        }

        private IEnumerator StartCoroutine(System.Action action, float delay)
        {
            // Example: with Time at 10.0 and a delay of 0.5, the target is 10.5; the routine
            // yields each step until Time reaches 10.5, then runs the action.
            float targetTime = mPlatform.Application.Time + delay;
            while (targetTime > mPlatform.Application.Time)
            {
                yield return null;
            }

            if (action != null) action();
        }
    }
}
