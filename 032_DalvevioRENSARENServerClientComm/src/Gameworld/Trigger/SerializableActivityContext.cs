/*
 * Stores trigger activity parameters in two string-keyed maps, one for strings and one for
 * numbers, which protobuf-net and FullSerializer serialize as fields. All numbers are held as
 * floats, and the int getters and setters convert at the boundary. Getters log a warning and
 * return a default on a missing key instead of throwing, and adds overwrite an existing key with a
 * warning. The Add(ContextEntry…) overloads together with IEnumerable let instances be filled with
 * collection-initializer syntax.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.TriggerActivity;
using FullSerializer;
using JsonFx.Json;
using ProtoBuf;
using RENSAREN.Core.Compatibility.Logging;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger
{
    /// <summary>
    /// IgnoreListHandling makes protobuf-net serialize this as a message with its members instead
    /// of as a list, which it would otherwise try because the class implements IEnumerable.
    /// </summary>
    [ProtoContract(IgnoreListHandling = true)]
    [fsIgnoreIEnumberable]
    [JsonIgnoreIEnumerable]
    public class SerializableActivityContext : ITriggerActivityContext, IEnumerable
    {
        /// <summary>
        /// String and number keys live in separate maps, so one identifier can hold both a string
        /// and a number.
        /// </summary>
        [fsProperty]
        [ProtoMember(1)]
        private Dictionary<string, string> mStringContext = new Dictionary<string, string>();

        [fsProperty]
        [ProtoMember(2)]
        private Dictionary<string, float> mFloatContext = new Dictionary<string, float>();

        /// <summary>
        /// Always throws; C# requires IEnumerable for collection initializers that call Add, so
        /// nothing may enumerate this.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            throw new NotImplementedException(String.Format("{0}.{1}(): Only here for the Add() syntax",
                                                            nameof(SerializableActivityContext),
                                                            nameof(GetEnumerator)));
        }

        public string GetString(string identifier)
        {
            string value;
            if (!mStringContext.TryGetValue(identifier, out value))
            {
                Logger.Default.Warning("{0}.{1}('{2}'): identifier not found returning default!",
                                       nameof(SerializableActivityContext),
                                       nameof(GetString),
                                       identifier);
                // A missing key yields string.Empty, so callers cannot tell a missing entry from a
                // stored empty string without HasString.
                return string.Empty;
            }

            return value;
        }

        public void AddString(string identifier, string value)
        {
            if (mStringContext.ContainsKey(identifier))
            {
                Logger.Default.Warning("{0}.{1}('{2}', '{3}'): key already present. Value will be overwritten.",
                                       nameof(SerializableActivityContext),
                                       nameof(AddString), identifier, value);
            }
            mStringContext[identifier] = value;
        }

        public float GetNumberAsFloat(string identifier)
        {
            float value;
            if (!mFloatContext.TryGetValue(identifier, out value))
            {
                Logger.Default.Warning("{0}.{1}('{2}'): identifier not found returning default!",
                                       nameof(SerializableActivityContext),
                                       nameof(GetNumberAsFloat),
                                       identifier);
            }

            // On a missing key TryGetValue leaves value at 0, so this returns 0 after the warning.
            return value;
        }

        public bool TryGetNumberAsFloat(string id, out float value)
        {
            value = 0;
            // Checking HasNumber first avoids the warning the getter logs for missing keys.
            if (HasNumber(id))
            {
                value = GetNumberAsFloat(id);
                return true;
            }

            return false;
        }

        public bool TryGetNumberAsInt(string id, out int value)
        {
            value = 0;
            if (HasNumber(id))
            {
                value = GetNumberAsInt(id);
                return true;
            }

            return false;
        }

        public IEnumerable<KeyValuePair<string, string>> GetAllStringParameters()
        {
            // Returns the backing dictionary itself, not a copy, so later Add calls show through.
            return mStringContext;
        }

        public IEnumerable<KeyValuePair<string, float>> GetAllFloatParameters()
        {
            return mFloatContext;
        }

        public void AddNumber(string identifier, float value)
        {
            if (mFloatContext.ContainsKey(identifier))
            {
                Logger.Default.Warning("{0}.{1}('{2}', {3}): key already present. Value will be overwritten.",
                                       nameof(SerializableActivityContext),
                                       nameof(AddNumber), identifier, value);
            }
            mFloatContext[identifier] = value;
        }

        public void AddNumber(string identifier, int value)
        {
            // Ints are stored as floats, so values beyond 2^24 in magnitude may lose precision;
            // for example, 16777217 is stored as 16777216.
            AddNumber(identifier, (float)value);
        }

        public int GetNumberAsInt(string identifier)
        {
            float value;
            if (!mFloatContext.TryGetValue(identifier, out value))
            {
                Logger.Default.Warning("{0}.{1}('{2}'): identifier not found returning default!",
                                       nameof(SerializableActivityContext),
                                       nameof(GetNumberAsInt),
                                       identifier);
            }

            // The cast truncates toward zero: 2.9 gives 2 and -2.9 gives -2.
            return (int)value;
        }

        public bool HasString(string identifier)
        {
            return mStringContext.ContainsKey(identifier);
        }

        public bool HasNumber(string identifier)
        {
            return mFloatContext.ContainsKey(identifier);
        }

        public void Add(ContextEntryString identifier, string value)
        {
            AddString(identifier, value);
        }

        public void Add(ContextEntryFloat identifier, float value)
        {
            AddNumber(identifier, value);
        }

        public void Add(ContextEntryInt identifier, int value)
        {
            AddNumber(identifier, value);
        }
    }
}
