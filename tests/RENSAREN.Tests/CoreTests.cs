/*
 * Checks the promise contract, a batched display-name lookup that partly fails, a JSON round trip
 * and a composite logger's pass-through of debug text. A second class checks the event
 * dispatcher's ordering, its error and filter handling, and its report of events that nobody
 * handles. Each test builds its objects itself; only the JSON test sets up something global, the
 * type registry instance.
 */
using System;
using System.Collections.Generic;
using Dalvevio.AccountSystem.Client;
using Dalvevio.AccountSystem.Client.PromiseCaches;
using Dalvevio.AccountSystem.Interfaces.DTOs;
using Dalvevio.Core.Compatibility.Loading;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Core.Compatibility.Serialization;
using Dalvevio.GameLogic.Parameters;
using RENSAREN.Core.Compatibility.Logging;
using Xunit;

namespace RENSAREN.Tests
{
    public class CoreTests
    {
        [Fact]
        public void PromiseRunsItsContinuationWhenSetAndItsErrorCallbackWhenFailed()
        {
            var resolved = new Promise<int>();
            int seen = 0;
            // The continuation is registered first and runs inside Set, so seen is already 7 when
            // the assertion runs.
            resolved.Then(p => seen = p.Value);
            resolved.Set(7);
            Assert.Equal(7, seen);
            // A promise settles once; a second Set throws PromiseAlreadySet.
            Assert.Throws<PromiseAlreadySet>(() => resolved.Set(8));

            var failed = new Promise<int>();
            Exception caught = null;
            failed.Then(p => seen = -1);
            failed.OnError(p => caught = p.Error);
            failed.Set(new InvalidOperationException("broken"));
            Assert.Equal("broken", caught.Message);
            // A failed promise skips its Then continuation, so seen keeps the earlier 7 instead of
            // -1, and reading Value throws PromiseHasError.
            Assert.Equal(7, seen);
            Assert.Throws<PromiseHasError>(() => failed.Value);
        }

        [Fact]
        public void UnhandledPromiseErrorIsRethrownToTheSetter()
        {
            // With no OnError callback registered, setting an error throws PromiseHasError back to
            // the caller of Set.
            Assert.Throws<PromiseHasError>(() => new Promise<int>().Set(new Exception("nobody listens")));
        }

        [Fact]
        public void ABatchOfDisplayNamesWithOneUnknownIdentitySettlesEveryName()
        {
            // Composed as the account system's static context composes its display-name cache.
            Guid known = Guid.NewGuid(), unknown = Guid.NewGuid();
            var web = OnlineStartTests.Fake<IAccountSystemWebCommunication>.New();
            // Only GetMultipleDisplayNames is answered, with a promise that is already set, so the
            // cache settles within the calls below; the unknown identity comes back with
            // ResultCode.IdentityNotFound.
            web.Handle = (name, args) => name == "GetMultipleDisplayNames"
                ? new Promise<GetMultipleDisplayNamesResult>().Set(new GetMultipleDisplayNamesResult
                {
                    DisplayNameResults = new List<GetDisplayNameResult>
                    {
                        new GetDisplayNameResult { IdentityHash = unknown, Code = ResultCode.IdentityNotFound, Message = "IdentityNotFound" },
                        new GetDisplayNameResult { IdentityHash = known, CurrentDisplayName = "Ada" },
                    }
                })
                : null;
            var listCache = new PromiseListCache();
            // The factory and the cache share the same list cache instance.
            var cache = new DisplayNameCache(new DisplayNameFactory(web.Obj, "RENSAREN", listCache), listCache);

            IPromise<DisplayNameCacheResult> cached = cache.CacheMultipleDisplayNames(new[] { unknown, known });
            IPromise<string> knownName = cache.GetDisplayName(known);
            IPromise<string> unknownName = cache.GetDisplayName(unknown);

            // The batch itself succeeds; a per-identity failure only shows up in
            // IdentityHashesWithErrors.
            Assert.True(cached.HasFinished && cached.Error == null);
            Assert.Equal(new[] { unknown }, cached.Value.IdentityHashesWithErrors);
            Assert.True(knownName.HasFinished);
            Assert.Equal("Ada", knownName.Value);
            Assert.True(unknownName.HasFinished);
            // The failed identity's name promise settles with an error that carries the result's
            // Message.
            Assert.Equal("IdentityNotFound", unknownName.Error.Message);
        }

        [Fact]
        public void JsonFxSerializerRoundTripsAJsonMappedClass()
        {
            // Parameter's constructor is private: the registry's CreateForDeserialization factory builds it.
            TypeRegistry.SetRegistryInstance(a => a == typeof(Parameter).Assembly);
            var serializer = new JsonFxSerializer();
            var parameter = new Parameter(42UL, 1.5f) { Name = "Strength" };

            string json = serializer.Serialize(parameter);
            var back = serializer.Deserialize<Parameter>(json);

            Assert.Contains("\"Strength\"", json);
            // Equality and Name are checked separately, so the round trip has to bring back the
            // name as well.
            Assert.Equal(parameter, back);
            Assert.Equal("Strength", back.Name);
        }

        [Fact]
        public void CompositeLoggerPassesDebugTextToAChildSetToDebug()
        {
            var child = new TextLog { LogLevel = Loglevel.Debug };
            var composite = new CompositeLogger(child);

            // Arguments are formatted into the text, so "path {0}" with 3 reaches the child as
            // "path 3".
            composite.Debug("path {0}", 3);

            Assert.Equal(new[] { "path 3" }, child.Lines);
        }

        /// <summary>
        /// Writes the text of a message at any level to Lines, so a test can read exactly what
        /// reached this logger.
        /// </summary>
        private sealed class TextLog : ALogger
        {
            public readonly List<string> Lines = new List<string>();
            public override void Error(LogMessage message) { Lines.Add(message.ToString()); }
            public override void Warning(LogMessage message) { Lines.Add(message.ToString()); }
            public override void Info(LogMessage message) { Lines.Add(message.ToString()); }
            public override void Debug(LogMessage message) { Lines.Add(message.ToString()); }
            public override void Fatal(LogMessage message) { Lines.Add(message.ToString()); }
        }
    }
}

namespace RENSAREN.Tests
{
    using System.Collections.Generic;
    using Dalvevio.Core.Compatibility.Events;

    /// <summary>
    /// The dispatcher under test hands a fired event to the listeners of its type and of its base
    /// types, and reports listener exceptions and unheard events through callbacks.
    /// </summary>
    public class EventDispatcherTests
    {
        private class BaseEvent : IEvent
        {
            public int Value;
            public object SynchronizationTarget { get { return null; } }
        }

        private class DerivedEvent : BaseEvent
        {
        }

        [Fact]
        public void EventReachesBaseListenersFirstThroughFiltersAndConditions()
        {
            var dispatcher = new EventDispatcher<DispatcherStorage>();
            var seen = new List<string>();
            var unheard = new List<IEvent>();
            var failures = new List<Exception>();
            dispatcher.OnEventWithoutListener = unheard.Add;
            dispatcher.OnExceptionThrownWhileListening = (e, ex) => failures.Add(ex);

            // The derived listener is subscribed first, yet the assertion below expects the base
            // listener to run before it.
            dispatcher.SubscribeListener<DerivedEvent>(e => seen.Add("derived"));
            dispatcher.SubscribeListener<BaseEvent>(e => seen.Add("base"));
            // The exception goes to OnExceptionThrownWhileListening and the other listeners still
            // run, so failures holds exactly one entry.
            dispatcher.SubscribeListener<BaseEvent>(e => { throw new InvalidOperationException("listener"); });
            // The condition e.Value > 10 fails for Value 1, so "big" is not recorded.
            dispatcher.SubscribeListener<BaseEvent>(e => seen.Add("big"), e => e.Value > 10);

            dispatcher.Fire(new DerivedEvent { Value = 1 });
            Assert.Equal(new[] { "base", "derived" }, seen);
            Assert.Single(failures);

            seen.Clear();
            dispatcher.SubscribeFilter<BaseEvent>(e => e.Value != 99);
            // The filter stops the event with Value 99 before any listener runs; a filtered event
            // is not reported as unheard.
            dispatcher.Fire(new DerivedEvent { Value = 99 });
            Assert.Empty(seen);
            Assert.Empty(unheard);

            var lonely = new LonelyEvent();
            // No listener is subscribed for LonelyEvent, so the same instance goes to
            // OnEventWithoutListener.
            dispatcher.Fire(lonely);
            Assert.Same(lonely, Assert.Single(unheard));
        }

        private class LonelyEvent : IEvent
        {
            public object SynchronizationTarget { get { return null; } }
        }
    }
}
