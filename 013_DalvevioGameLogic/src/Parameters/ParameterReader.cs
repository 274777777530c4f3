/*
 * Reads and writes a composite's parameter components by id. Lookups go through an adaptor over
 * the composite, while writes act on the Parameter components attached directly to it. Because a
 * parameter's value cannot be changed from outside, AddOrReplace removes the old component and
 * adds a fresh one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvevio.Core.Compatibility;
using Dalvevio.GameLogic.Framework;

namespace Dalvevio.GameLogic.Parameters
{
    public class ParameterReader
    {
        private readonly IComposite mComposite;
        private readonly IContainerOfIdentifiables<Parameter> mParameters;

        public ParameterReader(IComposite composite) {
            mComposite = composite;
            mParameters = new CompositeToContainerOfIdentifiablesAdaptor<Parameter>(composite);
        }

        public bool DoesContain(ulong parameterId) {
            return mParameters.DoesContain(parameterId);
        }

        public float Get(ulong parameterId) {
            if ( !DoesContain(parameterId) ) {
                // Get throws on an absent id; GetOrDefault is the variant for parameters that may
                // be missing.
                throw new KeyNotFoundException(string.Format("Could not find parameter #{0}", parameterId));
            }
            return mParameters.GetById(parameterId).Value;
        }

        public float GetOrDefault(ulong parameterId, Single defaultValue) {
            if ( DoesContain(parameterId) ) {
                return Get(parameterId);
            }
            return defaultValue;
        }

        public float GetOrDefault(ulong parameterId) {
            // A missing parameter reads as 0.
            return GetOrDefault(parameterId, 0f);
        }

        public void AddOrReplace(ulong parameterId, float parameterValue) {
            if ( !DoesContain(parameterId) ) {
                mComposite.AddComponent(new Parameter(parameterId, parameterValue));
                return;
            }

            // The adaptor can report an id that no direct component carries; that case throws
            // rather than adding a second parameter. SingleOrDefault also throws if two direct
            // components share the id.
            var parameterToRemove = mComposite.GetComponents<Parameter>().SingleOrDefault(p => p.Id == parameterId);
            if ( parameterToRemove == null ) {
                throw new InvalidOperationException(string.Format("Parameter #{0} is not direclty contained in composite", parameterId));
            }

            // Removing before adding leaves the composite with one direct parameter for this id.
            mComposite.RemoveComponent(parameterToRemove);
            mComposite.AddComponent(new Parameter(parameterId, parameterValue));
        }

        public void AddOrReplace(Parameter parameter) {
            AddOrReplace(parameter.Id, parameter.Value);
        }
    }
}
