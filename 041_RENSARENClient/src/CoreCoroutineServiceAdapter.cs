/*
 * Wraps the project's own coroutine service so code written against the Dalvevio ICoroutineService
 * can start coroutines. StartCoroutine forwards the routine unchanged and returns the engine
 * Coroutine handle, while ToPromise always throws NotSupportedException, so callers must not
 * convert async operations through this adapter.
 */
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Core.Unity.Interfaces;
using UnityEngine;
using System;
using System.Collections;

namespace RENSAREN.Client
{
    /// <summary>
    /// Adapts the project's coroutine service to the Dalvevio ICoroutineService interface.
    /// </summary>
    public sealed class CoreCoroutineServiceAdapter : ICoroutineService
    {
        private readonly RENSAREN.UnityCommons.ICoroutineService mRensarenCoroutineService;

        public CoreCoroutineServiceAdapter(RENSAREN.UnityCommons.ICoroutineService rensarenCoroutineService)
        {
            mRensarenCoroutineService = rensarenCoroutineService;
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return mRensarenCoroutineService.StartCoroutine(routine);
        }

        public IPromise<T> ToPromise<T>(IAsyncOperation<T> asyncOperation)
        {
            throw new NotSupportedException();
        }
    }
}
