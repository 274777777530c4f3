using System;
using Dalvevio.Core.Compatibility.Loading;
using Dalvevio.Core.Compatibility.Promises;
using Dalvevio.Core.Compatibility.Serialization;
using Dalvevio.GameLogic.Parameters;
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
            resolved.Then(p => seen = p.Value);
            resolved.Set(7);
            Assert.Equal(7, seen);
            Assert.Throws<PromiseAlreadySet>(() => resolved.Set(8));

            var failed = new Promise<int>();
            Exception caught = null;
            failed.Then(p => seen = -1);
            failed.OnError(p => caught = p.Error);
            failed.Set(new InvalidOperationException("broken"));
            Assert.Equal("broken", caught.Message);
            Assert.Equal(7, seen);
            Assert.Throws<PromiseHasError>(() => failed.Value);
        }

        [Fact]
        public void UnhandledPromiseErrorIsRethrownToTheSetter()
        {
            Assert.Throws<PromiseHasError>(() => new Promise<int>().Set(new Exception("nobody listens")));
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
            Assert.Equal(parameter, back);
            Assert.Equal("Strength", back.Name);
        }
    }
}
